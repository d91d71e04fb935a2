// $RequiredValidator: invalid when the validated control's value is null, empty or only white space.
function $RequiredValidator(id)
{
	$BaseValidator.call(this, id);
}
$RequiredValidator.Inherit($BaseValidator);
$BaseControl.Define($RequiredValidator, [
	new TELLAVEL.Turbo.Controls.PropertyDefinition("ValidateEmpty", "VE", true)
]);
$RequiredValidator.prototype.DoValidate = function(value)
{
	this.set_IsValid(value != null && !String.IsNullOrEmpty(String(value).trim()));
};
