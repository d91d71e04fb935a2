// The arguments of a repeater's item events (BindItem, ItemAdded, ItemUpdated, ItemDeleted): the
// item and its entry.
function RepeaterItemEventArgs(item)
{
	this._item = item;
}
RepeaterItemEventArgs.prototype.get_Item = function() { return this._item; };
RepeaterItemEventArgs.prototype.get_Entry = function() { return this._item.get_Entry(); };
