namespace TELLAVEL.JSON
{
	/// <summary>
	/// A type that both writes itself to JSON and reads itself back.
	/// </summary>
	public interface IJsonCompatible : IJsonSerializable, IJsonDeserializable
	{
	}
}
