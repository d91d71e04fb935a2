// Writes itself as a JSON object whose contents SerializeContents writes.
function BaseJsonSerializable()
{
}
BaseJsonSerializable.Inherit(IJsonSerializable);
BaseJsonSerializable.prototype.Serialize = function(jw)
{
	jw.StartObject();
	this.SerializeContents(jw);
	jw.EndObject();
};
BaseJsonSerializable.prototype.SerializeContents = function(jw)
{
};
