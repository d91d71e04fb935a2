// $Repeater's display: the items of the page made from the templates (the edit template for all
// with DisplayEdit, and for a new item with DisplayNewItem) in the items container, and the pagers.
$Repeater.prototype.Display = function(loaded)
{
	var self = this;
	this._UpdateView();
	if(!loaded && this._LoadRange(this._GetLoadRange(), function() { self.Display(true); })) return;
	RepeaterItem.RemoveNodes(Array.prototype.slice.call(this.get_ItemsContainer().childNodes));
	this._items = [];
	this._Render(this.get_EntriesRange());
	for(var i = 0; i < this._pagers.length; ++i) this._pagers[i].Render();
};
// The entries that the display needs.
$Repeater.prototype._GetLoadRange = function()
{
	return this.get_EntriesRange();
};
$Repeater.prototype._Render = function(range)
{
	var edit = this.get_DisplayEdit();
	for(var i = range.get_Start(); i < range.get_End(); ++i)
		this._items.push(this._CreateItem(this._GetEntry(i), i - range.get_Start(), edit));
	if(this.get_DisplayNewItem()) this._items.push(this._CreateItem(null, range.get_Length(), true));
};
// The renaming of a template's ids (client ids and names) for the item with that number.
$Repeater.prototype._GetReplacements = function(name, number)
{
	var uid = this._element.getAttribute("name") || this._id;
	return [[this._id + "_" + name + "_", this._id + "_" + number + "_"], [uid + "$" + name + "$", uid + "$" + number + "$"]];
};
// An item made from the view or the edit template, before the node "before" (at the end with none).
$Repeater.prototype._CreateItem = function(entry, number, edit, before)
{
	var template = edit ? this._editItemTemplate : this._viewItemTemplate;
	var nodes = template.Instantiate(this.get_ItemsContainer(), this._GetReplacements(template.get_Name(), number), before,
		function(path) { return TELLAVEL.Turbo.Data.GetValue(entry, path); });
	var item = new RepeaterItem(this, entry, number, nodes, edit);
	this.Raise("BindItem", new RepeaterItemEventArgs(item));
	return item;
};
// The item made again in its place, from the view or the edit template.
$Repeater.prototype._Replace = function(item, edit)
{
	var replaced = this._CreateItem(item.get_Entry(), item.get_Number(), edit, item.get_Nodes()[0]);
	item.Remove();
	this._items[this._items.IndexOf(item)] = replaced;
	return replaced;
};
