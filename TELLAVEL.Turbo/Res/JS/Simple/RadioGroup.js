// $RadioGroup: the hidden element of a group of radio buttons, which carry its name; its value is
// the value (the id on the server) of the checked button.
function $RadioGroup(element)
{
	$InputControl.call(this, element);
}
$RadioGroup.Inherit($InputControl);
$RadioGroup.prototype.get_Buttons = function()
{
	var all = Elements.GetByName(this._element.getAttribute("name")), buttons = [];
	for(var i = 0; i < all.length; ++i)
		if(all[i] != this._element && all[i].type == "radio") buttons.push(all[i]);
	return buttons;
};
$RadioGroup.prototype.get_SerializedValue = function()
{
	var buttons = this.get_Buttons();
	for(var i = 0; i < buttons.length; ++i)
		if(buttons[i].checked) return buttons[i].value;
	return null;
};
$RadioGroup.prototype.set_SerializedValue = function(value)
{
	if(value == null) return;
	var buttons = this.get_Buttons();
	for(var i = 0; i < buttons.length; ++i)
		buttons[i].checked = buttons[i].value == value;
};
$RadioGroup.prototype.GetPostValues = function(data, sendAs)
{
	var value = this.get_SerializedValue();
	if(value != null) data[sendAs || this._element.getAttribute("name")] = value;
};
