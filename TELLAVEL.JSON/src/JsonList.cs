using System.Collections.Generic;
using System.ComponentModel.Design;

namespace TELLAVEL.JSON
{
	/// <summary>
	/// List of a single type of json serializable
	/// </summary>
	public class JsonList<T> : List<T>, IJsonCompatible, IJsonSerializable, IJsonDeserializable
		where T : IJsonCompatible, new()
	{
		public bool IsDirty { get { return Count > 0; } }
		
		/// <summary>
		/// Serialization the collection as a json array
		/// </summary>
		public void Serialize(JsonWriter jw)
		{
			this.SerializeArray(jw);
		}
		
		/// <summary>
		/// Serialize the contents of the collection without an array wrapper
		/// </summary>
		public void SerializeContents(JsonWriter jw)
		{
			// Each item writes itself as a full value, so a bare call to this method gives
			// comma-separated values with no brackets.
			foreach (var item in this)
				item.Serialize(jw);
		}
		
		/// <summary>
		/// Deserialization the collection as a json array, with objects as individual values
		/// </summary>
		public void Deserialize(IJsonReader jr)
		{
			this.DeserializeArray(jr);
		}
		
		/// <summary>
		/// Deserialization any one value
		/// </summary>
		/// <param name="propShortName">Unused</param>
		public void DeserializeContent(IJsonReader jr, string propShortName)
		{
			// Every array element becomes a new T, read in place and then appended.
			T item = new T();
			item.Deserialize(jr);
			Add(item);
		}
	}
}
