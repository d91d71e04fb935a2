using System;
using System.Collections.Generic;
using System.Linq;

namespace TELLAVEL.JSON
{
	/// <summary>
	/// Contract for types that read themselves back from an IJsonReader.
	/// </summary>
	public interface IJsonDeserializable
	{
		/// <summary>
		/// Deserialize all properties off the current state of the reader. Assumed that the reader is already
		/// what we're deserializing from.
		/// </summary>
		void Deserialize(IJsonReader jr);
		
		/// <summary>
		/// Deserialize a single value of this list
		/// </summary>
		/// <param name="propShortName">
		/// The short name of the property (if an object). This is the "compressed" name... if the object was
		/// compressed, they property names will be emitted as a single byte.
		/// </param>
		void DeserializeContent(IJsonReader jr, string propShortName);
	}
	
	public static class _IJsonDeserializableExtensions
	{
		public static void DeserializeObject(this IJsonDeserializable obj, IJsonReader jr)
		{
			// Consumes the opening brace, so the reader now sits on the first property name or on
			// the closing brace.
			jr.Read(JsonToken.StartObject);
			while(jr.TokenType == JsonToken.PropertyName)
			{
				string propName = (string)jr.Value;
				// Advances to the value; DeserializeContent must leave the reader on that value's
				// last token.
				jr.Read();
				obj.DeserializeContent(jr, propName);
				// Steps past the value's last token, to the next property name or the closing
				// brace.
				jr.Read();
			}
			// Leaves the reader on the closing brace without consuming it, matching the rule that
			// a value ends on its last token.
			jr.Expect(JsonToken.EndObject);
		}
		
		public static void DeserializeArray(this IJsonDeserializable obj, IJsonReader jr)
		{
			jr.Read(JsonToken.StartArray);
			// An empty array loops zero times. Each element is passed with a null name.
			while(jr.TokenType != JsonToken.EndArray)
			{
				obj.DeserializeContent(jr, null);
				jr.Read();
			}
			jr.Expect(JsonToken.EndArray);
		}
		
		public static void DeserializeArray<T, L>(this L This, IJsonReader jr)
			where T : IJsonDeserializable, new()
			where L : ICollection<T>
		{
			jr.Read(JsonToken.StartArray);
			while(jr.TokenType != JsonToken.EndArray)
			{
				// A fresh item for each element, read in place and then added, so the collection
				// gets one entry per element in order.
				T item = new T();
				item.Deserialize(jr);
				This.Add(item);
				jr.Read();
			}
			jr.Expect(JsonToken.EndArray);
		}
	}
	
	/// <summary>
	/// Event args for a deserialization event, to give a handler the ability to deserialize an entire entry.
	/// </summary>
	public class DeserializeEventArgs : EventArgs
	{
		// Default constructor
		public DeserializeEventArgs() { }
		
		// Create a populated instance
		public DeserializeEventArgs(IJsonReader jr, object entry)
		{
			Reader = jr;
			Entry = entry;
		}
		
		/// <summary>
		/// The reader to read the deserialization from
		/// </summary>
		public IJsonReader Reader { get; set; }
		
		/// <summary>
		/// The intended object to deserialize onto
		/// </summary>
		public object Entry { get; set; }
	}
}
