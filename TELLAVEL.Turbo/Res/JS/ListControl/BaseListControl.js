// $BaseListControl: what the list controls share (ListControlCommon), taken in by $BaseListControl.Extend(Class):
// Items (It), ItemCssClass (IC), GroupCssClass (GC); items render through the class's RenderItemGroup/RenderItemOption.
function $BaseListControl()
{
}
$BaseListControl.Extend = function(type)
{
	for(var name in $BaseListControl.prototype)
		if(!(name in type.prototype)) type.prototype[name] = $BaseListControl.prototype[name];
};
$BaseListControl.prototype.get_Items = function() { return this._listItems || null; };
$BaseListControl.prototype.set_Items = function(values)
{
	var value = this.get_SerializedValue(), parent = this.get_ItemsElement();
	this._listItems = JsonCompatibleCollection.Deserialize(values, TELLAVEL.Turbo.Controls.ListItem);
	parent.ClearChildNodes();
	this.RenderItems(parent, this._listItems);
	this.set_SerializedValue(value);
};
$BaseListControl.prototype.get_ItemCssClass = function() { return this._itemCssClass || null; };
$BaseListControl.prototype.set_ItemCssClass = function(value) { this._itemCssClass = value; };
$BaseListControl.prototype.get_GroupCssClass = function() { return this._groupCssClass || null; };
$BaseListControl.prototype.set_GroupCssClass = function(value) { this._groupCssClass = value; };
// Applies a state with the class's SetState: the items (It) and then the value (V) last, so that
// the items render with the other properties set.
$BaseListControl.prototype.SetListState = function(setState, state)
{
	var first = {}, last = {};
	for(var key in state) (key == "It" || key == "V" ? last : first)[key] = state[key];
	setState.call(this, first);
	setState.call(this, last);
};
// Hidden items are left out; an item with children is a group.
$BaseListControl.prototype.RenderItems = function(parent, items)
{
	for(var i = 0; i < items.length; ++i)
	{
		if(!items[i].get_Visible()) continue;
		if(items[i].get_Items().length > 0) this.RenderItemGroup(parent, items[i]);
		else this.RenderItemOption(parent, items[i]);
	}
};
// The item's class (else the control's item or group class), disabled state, style and attributes.
$BaseListControl.prototype.AddItemAttributes = function(element, item)
{
	var css = item.get_CssClass(), attributes = item.get_Attributes();
	if(css == null) css = item.get_Items().length == 0 ? this.get_ItemCssClass() : this.get_GroupCssClass();
	if(!String.IsNullOrEmpty(css)) element.className = css;
	if(!item.get_Enabled()) element.setAttribute("disabled", "disabled");
	if(item.get_Style() != null) element.style.cssText = item.get_Style();
	for(var name in attributes) element.setAttribute(name, attributes[name]);
};
