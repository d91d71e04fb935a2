// $Button: a button input, whose text (Tx) is its value.
function $Button(element)
{
	$InputControl.call(this, element);
}
$Button.Inherit($InputControl);
$Button.prototype._shortNames = {C: "CssClass", En: "Enabled", D: "Data", Tx: "Text"};
$Button.prototype.get_Text = function() { return this._element.value; };
$Button.prototype.set_Text = function(value) { this._element.value = value == null ? "" : value; };
