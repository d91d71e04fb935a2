// A group of a grouped repeater's entries: its grouping, its index among its siblings, its entries
// and its sub-groups.
function Group(grouping, index)
{
	BaseGroupedRepeaterGroupContainer.call(this);
	this._grouping = grouping;
	this._index = index;
	this._entries = [];
}
Group.Inherit(BaseGroupedRepeaterGroupContainer);
Group.prototype.get_Grouping = function() { return this._grouping; };
Group.prototype.get_Index = function() { return this._index; };
Group.prototype.get_Entries = function() { return this._entries; };
