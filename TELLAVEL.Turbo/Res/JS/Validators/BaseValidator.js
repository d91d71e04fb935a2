// $BaseValidator: a validator's span (the server's BaseValidator): Group G, InlineMessage IM (the
// span's contents), SummaryMessage SM, IsValid IV (shown as Display VD says), ValidateEmpty VE and
// the validated control's client id VC. Validate() checks that control's value by the class's
// DoValidate(value). $BaseValidator.All holds the page's validators by client id.
function $BaseValidator(id)
{
	$BaseComplexControl.call(this, id);
}
$BaseValidator.Inherit($BaseComplexControl);
$BaseValidator.All = {};
// The server's ValidatorDisplay.
$BaseValidator.Display = {None: 0, Static: 1, Dynamic: 2};
$BaseValidator.prototype.get_InlineMessage = function() { return this._element.innerHTML; };
$BaseValidator.prototype.set_InlineMessage = function(value) { this._element.innerHTML = value == null ? "" : value; };
// Shows the message when invalid: Dynamic frees the space when valid, Static only hides the text,
// None never shows it.
$BaseValidator.prototype.set_IsValid = function(value)
{
	var display = this.get_Display(), style = this._element.style;
	this._values.IsValid = value;
	style.display = display == $BaseValidator.Display.None || (display == $BaseValidator.Display.Dynamic && value) ? "none" : "";
	style.visibility = display == $BaseValidator.Display.Static && value ? "hidden" : "";
};
$BaseValidator.prototype.set_Display = function(value)
{
	this._values.Display = value;
	this.set_IsValid(this.get_IsValid());
};
$BaseControl.Define($BaseValidator, [
	new TELLAVEL.Turbo.Controls.PropertyDefinition("Group", "G", null),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("InlineMessage", "IM", "*"),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("SummaryMessage", "SM", "This field is required."),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("IsValid", "IV", true),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("ValidateEmpty", "VE", false),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("Display", "VD", $BaseValidator.Display.Static),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("ValidatedControlId", "VC", null)
]);
$BaseValidator.prototype.Init = function()
{
	$BaseComplexControl.prototype.Init.call(this);
	$BaseValidator.All[this._id] = this;
};
// The value of the control with that client id (its SerializedValue), or null.
$BaseValidator.GetValue = function(id)
{
	var control = id == null ? null : $$(id);
	return control == null ? null : control.get_SerializedValue();
};
$BaseValidator.prototype.get_ValidatedValue = function()
{
	return $BaseValidator.GetValue(this.get_ValidatedControlId());
};
// Unless ValidateEmpty is set, an empty value is nothing to check and counts as valid (on the
// server each request starts valid). Gives IsValid.
$BaseValidator.prototype.Validate = function()
{
	var value = this.get_ValidatedValue();
	if(this.get_ValidateEmpty() || (value != null && String(value) != "")) this.DoValidate(value);
	else this.set_IsValid(true);
	return this.get_IsValid();
};
