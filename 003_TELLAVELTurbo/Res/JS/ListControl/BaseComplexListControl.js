// $BaseComplexListControl: a list control with a script object of its own (CheckBoxList, ComboBox).
// A group renders as a label with the group's text, then the tag of RenderItemGroupBeginTag holding
// the children; the class renders the options (RenderItemOption).
function $BaseComplexListControl(id)
{
	$BaseComplexValueControl.call(this, id);
}
$BaseComplexListControl.Inherit($BaseComplexValueControl);
$BaseListControl.Extend($BaseComplexListControl);
$BaseControl.Define($BaseComplexListControl, [
	new TELLAVEL.Turbo.Controls.PropertyDefinition("Items", "It", null),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("ItemCssClass", "IC", null),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("GroupCssClass", "GC", null)
]);
$BaseComplexListControl.prototype.get_ItemsElement = function() { return this._element; };
$BaseComplexListControl.prototype.RenderItemGroup = function(parent, item)
{
	var label = document.createElement("label");
	this.AddItemAttributes(label, item);
	label.innerHTML = item.get_Text();
	parent.appendChild(label);
	this.RenderItems(this.RenderItemGroupBeginTag(parent, item), item.get_Items());
};
