// A binding of a control's property (P, its name) to a data field.
TELLAVEL.Turbo.PropertyBinding = function PropertyBinding()
{
	TELLAVEL.Turbo.BaseBinding.call(this);
	this.PropertyName = "";
};
TELLAVEL.Turbo.PropertyBinding.Inherit(TELLAVEL.Turbo.BaseBinding);
TELLAVEL.Turbo.PropertyBinding.prototype._names = {F: "Field", O: "Format", D: "Direction", S: "StoringType", B: "BindingType", P: "PropertyName"};
TELLAVEL.Turbo.PropertyBinding.prototype.get_IsEmpty = function()
{
	return String.IsNullOrEmpty(this.Field) && String.IsNullOrEmpty(this.PropertyName);
};
