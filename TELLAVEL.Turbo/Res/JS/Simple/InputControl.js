// $InputControl: a simple control whose element is a form field: its value is the field's value,
// posted under the field's name.
function $InputControl(element)
{
	$SimpleControl.call(this, element);
}
$InputControl.Inherit($SimpleControl);
$InputControl.prototype.get_SerializedValue = function() { return this._element.value; };
$InputControl.prototype.set_SerializedValue = function(value) { this._element.value = value == null ? "" : value; };
$InputControl.prototype.GetPostValues = function(data, sendAs)
{
	data[sendAs || this._element.name] = this.get_SerializedValue();
};
