// What an object that writes itself as JSON has: Serialize(jsonWriter).
function IJsonSerializable()
{
}
IJsonSerializable.prototype.Serialize = function(jw)
{
	throw new Error("Serialize is not implemented.");
};
