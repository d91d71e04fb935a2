// $TextBox: a text input or text area; ReadOnly (RO) and, for the expanding one, MaxHeight (MH).
function $TextBox(element)
{
	$InputControl.call(this, element);
}
$TextBox.Inherit($InputControl);
$TextBox.prototype._shortNames = {C: "CssClass", En: "Enabled", D: "Data", RO: "ReadOnly", MH: "MaxHeight"};
$TextBox.prototype.get_ReadOnly = function() { return this._element.readOnly; };
$TextBox.prototype.set_ReadOnly = function(value) { this._element.readOnly = value; };
$TextBox.prototype.get_MaxHeight = function() { return parseInt(this._element.getAttribute("MaxHeight") || "150", 10); };
$TextBox.prototype.set_MaxHeight = function(value) { this._element.setAttribute("MaxHeight", value); };
