// $CheckBoxList: check boxes; its value is the checked values joined by ",".
function $CheckBoxList(id)
{
	$BaseComplexInputListControl.call(this, id);
}
$CheckBoxList.Inherit($BaseComplexInputListControl);
$CheckBoxList.prototype.get_SerializedValue = function()
{
	var inputs = this.get_Inputs(), values = [];
	for(var i = 0; i < inputs.length; ++i)
		if(inputs[i].checked) values.push(inputs[i].value);
	return values.join(",");
};
$CheckBoxList.prototype.set_SerializedValue = function(value)
{
	var inputs = this.get_Inputs(), values = (value || "").split(",");
	for(var i = 0; i < inputs.length; ++i) inputs[i].checked = values.Contains(inputs[i].value);
};
$CheckBoxList.prototype.RenderItemOptionInternal = function(parent, item)
{
	var input = document.createElement("input");
	input.type = "checkbox";
	input.value = item.get_Value();
	return parent.appendChild(input);
};
