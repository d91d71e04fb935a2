// A holder of groups: AddEntry puts an entry into the group of the grouping of its level whose
// first entry it equals (a new group after the others when none), and on into that group's
// sub-groups by the next groupings (the server's GroupedRepeaterRenderedItemsContainer.DoGroup).
function BaseGroupedRepeaterGroupContainer()
{
	this._groups = [];
}
BaseGroupedRepeaterGroupContainer.MakeInterface(IGroupedRepeaterGroupContainer);
BaseGroupedRepeaterGroupContainer.prototype.get_Groups = function() { return this._groups; };
BaseGroupedRepeaterGroupContainer.prototype.AddEntry = function(entry, groupings, level)
{
	var grouping = groupings[level], groups = this.get_Groups();
	var group = groups.First(function(g) { return grouping.EntriesEqual(g.get_Entries()[0], entry); });
	if(group == null) groups.push(group = new Group(grouping, groups.length));
	group.get_Entries().push(entry);
	if(level < groupings.length - 1) group.AddEntry(entry, groupings, level + 1);
};
