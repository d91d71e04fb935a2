// $RegexValidator: valid when its pattern (Regex R) matches the validated control's value anywhere
// (a file upload's file name), or when it has no pattern.
function $RegexValidator(id)
{
	$BaseValidator.call(this, id);
}
$RegexValidator.Inherit($BaseValidator);
$BaseControl.Define($RegexValidator, [
	new TELLAVEL.Turbo.Controls.PropertyDefinition("Regex", "R", "")
]);
$RegexValidator.prototype.DoValidate = function(value)
{
	var regex = this.get_Regex();
	this.set_IsValid(String.IsNullOrEmpty(regex) || new RegExp(regex).test(value == null ? "" : String(value)));
};
$RegexValidator.prototype.get_ValidatedValue = function()
{
	var control = $$(this.get_ValidatedControlId());
	if(typeof($FileUpload) == "function" && control instanceof $FileUpload) return control.get_FileName();
	return $BaseValidator.prototype.get_ValidatedValue.call(this);
};
