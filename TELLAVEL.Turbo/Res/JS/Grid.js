// $Grid: a Repeater shown as a table (Grid.cs); its items are rows of the table's body, which
// Grid_ParseRenderedItems (the ParseRenderedItems handler that the server names) gives.
function $Grid(id)
{
	$Repeater.call(this, id);
}
$Grid.Inherit($Repeater);
$Grid.Grid_ParseRenderedItems = function(sender, args)
{
	args.Elements = Array.prototype.slice.call(sender.get_ItemsContainer().rows);
};
