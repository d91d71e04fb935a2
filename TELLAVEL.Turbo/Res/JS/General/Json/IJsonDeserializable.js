// What an object that reads itself from JSON has: Deserialize(value), the value as the script
// engine read it.
function IJsonDeserializable()
{
}
IJsonDeserializable.prototype.Deserialize = function(value)
{
	throw new Error("Deserialize is not implemented.");
};
