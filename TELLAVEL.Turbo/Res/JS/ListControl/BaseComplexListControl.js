// $BaseComplexListControl: a list control with a script object of its own (CheckBoxList, ComboBox); a group renders
// as a label with its text, then the tag of the class's RenderItemGroupBeginTag holding the children.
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
$BaseComplexListControl.prototype.SetState = function(state) { this.SetListState($BaseComplexValueControl.prototype.SetState, state); };
$BaseComplexListControl.prototype.get_ItemsElement = function() { return this._element; };
$BaseComplexListControl.prototype.RenderItemGroup = function(parent, item)
{
	var label = document.createElement("label");
	this.AddItemAttributes(label, item);
	label.textContent = item.get_Text();
	parent.appendChild(label);
	this.RenderItems(this.RenderItemGroupBeginTag(parent, item), item.get_Items());
};
