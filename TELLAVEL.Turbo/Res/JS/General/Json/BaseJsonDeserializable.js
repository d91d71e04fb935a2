// Reads itself from a JSON object: DeserializeContent is called for each of its properties.
function BaseJsonDeserializable()
{
}
BaseJsonDeserializable.Inherit(IJsonDeserializable);
BaseJsonDeserializable.prototype.Deserialize = function(value)
{
	for(var name in value)
		if(value.hasOwnProperty(name)) this.DeserializeContent(name, value[name]);
	return this;
};
BaseJsonDeserializable.prototype.DeserializeContent = function(name, value)
{
};
