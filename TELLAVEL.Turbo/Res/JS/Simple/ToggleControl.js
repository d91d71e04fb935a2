// $ToggleControl: a check box or radio button; its value is "on" when checked, else "". A check box
// posts "on" under its name when checked; a radio button posts its value under its group's name.
function $ToggleControl(element)
{
	$InputControl.call(this, element);
}
$ToggleControl.Inherit($InputControl);
$ToggleControl.prototype.get_Checked = function() { return this._element.checked; };
$ToggleControl.prototype.set_Checked = function(value) { this._element.checked = value; };
$ToggleControl.prototype.get_SerializedValue = function() { return this._element.checked ? "on" : ""; };
$ToggleControl.prototype.set_SerializedValue = function(value) { this._element.checked = value == "on"; };
$ToggleControl.prototype.GetPostValues = function(data, sendAs)
{
	if(!this._element.checked) return;
	data[sendAs || this._element.name] = this._element.type == "radio" ? this._element.value : "on";
};
