// $Repeater's start: Load finds its pagers; the first value takes the items that the server
// rendered (a template's worth of the items container's nodes each, or what the ParseRenderedItems
// handler gives as args.Elements), displays the entries when there are none and reads the URL.
$Repeater.prototype.Load = function()
{
	$BaseComplexValueControl.prototype.Load.call(this);
	this._pagers = [new RepeaterPager(this, $(this._id + "_P_T"), 1), new RepeaterPager(this, $(this._id + "_P_B"), 2)];
};
// Whether the node is part of an item: an element other than a script, or text that is not blank.
$Repeater.IsItemNode = function(node)
{
	if(node.nodeType == 1) return node.tagName != "SCRIPT";
	for(var i = 0; node.nodeType == 3 && i < node.nodeValue.length; ++i)
		if(!Char.IsWhiteSpace(node.nodeValue.charAt(i))) return true;
	return false;
};
$Repeater.prototype._Start = function()
{
	this._UpdateView();
	this._items = this._ParseRenderedItems();
	if((this._ReadUrl == null || !this._ReadUrl()) && this._items.length == 0) this.Display();
};
$Repeater.prototype._ParseRenderedItems = function()
{
	var edit = this.get_DisplayEdit(), template = edit ? this._editItemTemplate : this._viewItemTemplate, container = this.get_ItemsContainer();
	var args = {Elements: null}, holder = document.createElement(container.tagName), count = 0, items = [], i;
	this._RunClientEvent("ParseRenderedItems", args);
	var nodes = args.Elements || Array.prototype.slice.call(container.childNodes).filter($Repeater.IsItemNode);
	holder.innerHTML = template.get_Markup();
	for(i = 0; i < holder.childNodes.length; ++i) if($Repeater.IsItemNode(holder.childNodes[i])) ++count;
	var start = this.get_EntriesRange().get_Start();
	for(i = 0; count > 0 && i * count < nodes.length; ++i)
	{
		var itemNodes = nodes.slice(i * count, (i + 1) * count);
		Template.Adopt(itemNodes, this._GetReplacements(template.get_Name(), i));
		items.push(new RepeaterItem(this, this._GetEntry(start + i), i, itemNodes, edit));
	}
	return items;
};
