// $RegexValidator: valid when its pattern (Regex R) matches the validated control's value anywhere,
// or when it has no pattern.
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
