// $BaseEntityControl: the object of an entity control (BaseEntityControl): a wrapper whose child
// control (its client id is the property ChildId, CI) holds and posts the value.
function $BaseEntityControl(id)
{
	$BaseComplexValueControl.call(this, id);
}
$BaseEntityControl.Inherit($BaseComplexValueControl);
$BaseControl.Define($BaseEntityControl, [new TELLAVEL.Turbo.Controls.PropertyDefinition("ChildId", "CI", null)]);
$BaseEntityControl.prototype.get_Child = function() { return $$(this.get_ChildId()); };
