// $GroupedRepeater: a Repeater whose entries show in groups (GroupedRepeater.cs): by each enabled
// grouping in turn, each group between its header and footer, bound to its first entry (a field's
// first part left out). GroupedPaging pages the entries and groups them, or groups all of them and
// pages the entries or the top groups. The repeater holds the top groups.
function $GroupedRepeater(id)
{
	$Repeater.call(this, id);
	this._groupings = [];
	this._groups = [];
}
$GroupedRepeater.Inherit($Repeater);
$GroupedRepeater.MakeInterface(IGroupedRepeaterGroupContainer);
$GroupedRepeater.prototype.get_Groups = function() { return this._groups; };
$GroupedRepeater.prototype.AddEntry = BaseGroupedRepeaterGroupContainer.prototype.AddEntry;
$GroupedRepeater.prototype.get_Groupings = function() { return this._groupings; };
$GroupedRepeater.prototype.set_Groupings = function(value) { this._groupings = JsonCompatibleCollection.Deserialize(value, Grouping); };
$GroupedRepeater.prototype.set_GroupingsSerialized = $GroupedRepeater.prototype.set_Groupings;
$BaseControl.Define($GroupedRepeater, [
	new TELLAVEL.Turbo.Controls.PropertyDefinition("Groupings", "G", null),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("GroupedPaging", "GP", GroupedPagingMode.PageEntriesThenGroup)
]);
// The groups are made on the client, so the server's rendering is made again.
$GroupedRepeater.prototype._Start = function()
{
	this._items = [];
	if(this._ReadUrl == null || !this._ReadUrl()) this.Display();
};
$GroupedRepeater.prototype._GetGroupings = function()
{
	return this._groupings.filter(function(g) { return g.get_Enabled(); });
};
// The top groups of the entries.
$GroupedRepeater.prototype._Group = function(entries)
{
	var groupings = this._GetGroupings();
	this._groups = [];
	for(var i = 0; i < entries.length; ++i) this.AddEntry(entries[i], groupings, 0);
	return this._groups;
};
// The entries of the groups in the groups' order.
$GroupedRepeater.Flatten = function(groups)
{
	var list = [];
	for(var i = 0; i < groups.length; ++i)
		list.AddRange(groups[i].get_Groups().length > 0 ? $GroupedRepeater.Flatten(groups[i].get_Groups()) : groups[i].get_Entries());
	return list;
};
$GroupedRepeater.prototype._GetEntries = function()
{
	return this._view || this._value.get_Entries().filter(function(e) { return e != null; });
};
$GroupedRepeater.prototype._IsGrouped = function(mode)
{
	return this._GetGroupings().length > 0 && this.get_GroupedPaging() == mode;
};
$GroupedRepeater.prototype._GetCount = function()
{
	if(!this._IsGrouped(GroupedPagingMode.GroupThenPageTopGroups)) return $Repeater.prototype._GetCount.call(this);
	return this._Group(this._GetEntries()).length;
};
// Grouping before paging needs every entry.
$GroupedRepeater.prototype._GetLoadRange = function()
{
	var all = this._IsGrouped(GroupedPagingMode.GroupThenPageEntries) || this._IsGrouped(GroupedPagingMode.GroupThenPageTopGroups);
	return all ? new Range(0, this._value.get_NumEntries()) : this.get_EntriesRange();
};
$GroupedRepeater.prototype._Render = function(range)
{
	var groups, entries = [], list = null, i;
	if(this._GetGroupings().length == 0) return $Repeater.prototype._Render.call(this, range);
	if(this._IsGrouped(GroupedPagingMode.GroupThenPageTopGroups)) groups = this._Group(this._GetEntries()).slice(range.get_Start(), range.get_End());
	else
	{
		if(this._IsGrouped(GroupedPagingMode.GroupThenPageEntries)) list = $GroupedRepeater.Flatten(this._Group(this._GetEntries()));
		for(i = range.get_Start(); i < range.get_End(); ++i) entries.push(list != null ? list[i] : this._GetEntry(i));
		groups = this._Group(entries);
	}
	this._RenderGroups(groups, {Number: 0});
};
// Each group's header, its sub-groups or its entries' items (numbered on across the groups), and
// its footer; the header's and footer's ids take the group's number among all groups of its
// grouping (numbered on across the parents, like the items).
$GroupedRepeater.prototype._RenderGroups = function(groups, counter)
{
	var container = this.get_ItemsContainer(), uid = this._element.getAttribute("name") || this._id, id = this._id, edit = this.get_DisplayEdit();
	for(var i = 0; i < groups.length; ++i)
	{
		var g = groups[i], first = g.get_Entries()[0], templates = [g.get_Grouping().get_Header(), g.get_Grouping().get_Footer()];
		var n = counter[templates[0].get_Name()] = (counter[templates[0].get_Name()] || 0) + 1;
		var evaluate = function(path) { return TELLAVEL.Turbo.Data.GetValue(first, TELLAVEL.Turbo.Data.GetParts(path).slice(1).join(".")); };
		var rename = function(name) { return [[id + "_" + name + "_", id + "_" + name + "_" + (n - 1) + "_"], [uid + "$" + name + "$", uid + "$" + name + "$" + (n - 1) + "$"]]; };
		templates[0].Instantiate(container, rename(templates[0].get_Name()), null, evaluate);
		if(g.get_Groups().length > 0) this._RenderGroups(g.get_Groups(), counter);
		else for(var j = 0; j < g.get_Entries().length; ++j) this._items.push(this._CreateItem(g.get_Entries()[j], counter.Number++, edit));
		templates[1].Instantiate(container, rename(templates[1].get_Name()), null, evaluate);
	}
};
