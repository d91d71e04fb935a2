using System;
using System.Collections.Generic;

namespace TELLAVEL.JSON
{
	/// <summary>
	/// Contract for types that write themselves through a JsonWriter. Serialize emits one whole
	/// value; SerializeContents emits only the inner items or properties, so a caller can supply
	/// the wrapper.
	/// </summary>
	public interface IJsonSerializable
	{
		bool IsDirty {get;}
	
		void Serialize(JsonWriter jw);
		void SerializeContents(JsonWriter jw);
	}
	
	public static class _IJsonSerializableExtensions
	{
		/// <summary>
		/// Wraps SerializeContents in braces; the contents must write property name and value
		/// pairs.
		/// </summary>
		public static void SerializeObject(this IJsonSerializable obj, JsonWriter jw)
		{
			jw.StartObject();
			obj.SerializeContents(jw);
			jw.EndObject();
		}
		
		public static void SerializeArray(this IJsonSerializable obj, JsonWriter jw)
		{
			jw.StartArray();
			obj.SerializeContents(jw);
			jw.EndArray();
		}
		
		/// <summary>
		/// Each item writes itself as one array element; an empty sequence gives "[]".
		/// </summary>
		public static void SerializeArray<T, L>(this L This, JsonWriter jw)
			where T : IJsonSerializable
			where L : IEnumerable<T>
		{
			jw.StartArray();
			foreach(var item in This)
			{
				item.Serialize(jw);
			}
			jw.EndArray();
		}
	}
	
	/// <summary>
	/// Event args for a serialization event, to give a handler the ability to serialize an entry as
	/// if it's its own thing.
	/// </summary>
	public class SerializeEventArgs : EventArgs
	{
		// Default constructor
		public SerializeEventArgs() { }
		
		// Create a populated instance
		public SerializeEventArgs(JsonWriter jw, object entry)
		{
			Writer = jw;
			Entry = entry;
		}
		
		/// <summary>
		/// The writer to write the serialization to
		/// </summary>
		public JsonWriter Writer { get; set; }
		
		/// <summary>
		/// The entry to be serialized by the handler
		/// </summary>
		public object Entry { get; set; }
	}
}
