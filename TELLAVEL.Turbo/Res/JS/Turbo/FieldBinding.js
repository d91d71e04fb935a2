// A control's binding to a data field, with the bindings of its properties (P).
TELLAVEL.Turbo.FieldBinding = function FieldBinding()
{
	TELLAVEL.Turbo.BaseBinding.call(this);
	this.Properties = [];
};
TELLAVEL.Turbo.FieldBinding.Inherit(TELLAVEL.Turbo.BaseBinding);
TELLAVEL.Turbo.FieldBinding.prototype.DeserializeContent = function(name, value)
{
	if(name != "P")
	{
		TELLAVEL.Turbo.BaseBinding.prototype.DeserializeContent.call(this, name, value);
		return;
	}
	this.Properties = [];
	for(var i = 0; i < value.length; ++i)
		this.Properties.push(new TELLAVEL.Turbo.PropertyBinding().Deserialize(value[i]));
};
TELLAVEL.Turbo.FieldBinding.prototype.SerializeContents = function(jw)
{
	TELLAVEL.Turbo.BaseBinding.prototype.SerializeContents.call(this, jw);
	if(this.Properties.length == 0) return;
	jw.PropertyName("P");
	jw.Value(this.Properties);
};
// A FieldBinding read from what the server wrote (null gives an empty binding).
TELLAVEL.Turbo.FieldBinding.From = function(value)
{
	return value instanceof TELLAVEL.Turbo.FieldBinding ? value : new TELLAVEL.Turbo.FieldBinding().Deserialize(value || {});
};
