// $BaseComplexInputListControl: a list of inputs laid out by RepeatDirection (RD): each a label holding the input
// (RenderItemOptionInternal) and the text; groups in a span or div "list_group". Inputs it renders raise ValueChanged.
function $BaseComplexInputListControl(id)
{
	$BaseComplexListControl.call(this, id);
}
$BaseComplexInputListControl.Inherit($BaseComplexListControl);
$BaseControl.Define($BaseComplexInputListControl, [
	new TELLAVEL.Turbo.Controls.PropertyDefinition("RepeatDirection", "RD", Orientation.Horizontal)
]);
$BaseComplexInputListControl.prototype.get_Inputs = function()
{
	var inputs = [];
	this._element.PerformRecursive(function(e) { if(e.tagName.toLowerCase() == "input") inputs.push(e); });
	return inputs;
};
$BaseComplexInputListControl.prototype.RenderItemGroupBeginTag = function(parent, item)
{
	var group = document.createElement(this.get_RepeatDirection() == Orientation.Vertical ? "div" : "span");
	group.className = "list_group";
	return parent.appendChild(group);
};
$BaseComplexInputListControl.prototype.RenderItemOption = function(parent, item)
{
	var label = document.createElement("label"), self = this;
	this.AddItemAttributes(label, item);
	parent.appendChild(label);
	var input = this.RenderItemOptionInternal(label, item);
	input.name = this._element.getAttribute("name");
	Events.Add(input, "change", function() { self.OnValueChanged(); });
	label.insertAdjacentText("beforeend", item.get_Text());
	if(this.get_RepeatDirection() == Orientation.Vertical) parent.appendChild(document.createElement("br"));
};
