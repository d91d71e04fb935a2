// A binding of a value to a data field, as the server writes it (BaseBinding.SerializeContents):
// F field, O format, D direction, S storing type, B binding type; defaults are left out.
General.Namespace("TELLAVEL.Turbo").BaseBinding = function BaseBinding()
{
	this.Field = "";
	this.Format = "";
	this.Direction = DataDirection.Both;
	this.StoringType = DataType.String;
	this.BindingType = DataType.String;
};
TELLAVEL.Turbo.BaseBinding.Inherit(BaseJsonSerializable);
TELLAVEL.Turbo.BaseBinding.get_Bases().push(BaseJsonDeserializable);
TELLAVEL.Turbo.BaseBinding.prototype.Deserialize = BaseJsonDeserializable.prototype.Deserialize;
TELLAVEL.Turbo.BaseBinding.prototype._names = {F: "Field", O: "Format", D: "Direction", S: "StoringType", B: "BindingType"};
TELLAVEL.Turbo.BaseBinding.prototype._defaults = {F: "", O: "", D: DataDirection.Both, S: DataType.String, B: DataType.String};
TELLAVEL.Turbo.BaseBinding.prototype.DeserializeContent = function(name, value)
{
	if(this._names[name] != null) this[this._names[name]] = value;
};
TELLAVEL.Turbo.BaseBinding.prototype.SerializeContents = function(jw)
{
	for(var key in this._names)
	{
		var value = this[this._names[key]];
		if(String.IsNullOrEmpty(String(value)) || value == this._defaults[key]) continue;
		jw.PropertyName(key);
		jw.Value(value);
	}
};
// Whether the binding carries data that way (a DataDirection).
TELLAVEL.Turbo.BaseBinding.prototype.Has = function(direction)
{
	return (this.Direction & direction) == direction;
};
