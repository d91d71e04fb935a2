// What holds groups of a grouped repeater's entries: the repeater (its top groups) and each group
// (its sub-groups).
function IGroupedRepeaterGroupContainer()
{
}
IGroupedRepeaterGroupContainer.prototype.get_Groups = function() { Throw("get_Groups is not implemented."); };
IGroupedRepeaterGroupContainer.prototype.AddEntry = function(entry, groupings, level) { Throw("AddEntry is not implemented."); };
