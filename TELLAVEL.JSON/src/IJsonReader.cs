using System;
using System.Linq;

namespace TELLAVEL.JSON
{
	/// <summary>
	/// Pull reader: Read() only marks the token as consumed, and the next TokenType or Value parses
	/// the following token.
	/// </summary>
	public interface IJsonReader
	{
		/// <summary>
		/// The depth from the start of the serialized value to the current point. This means that the top of
		/// the serialized value will always be 0, plus 1 for every object or array traversed.
		/// </summary>
		int Depth { get; }
		
		/// <summary>
		/// Read up to the next token
		/// </summary>
		void Read();
		
		/// <summary>
		/// The current token type
		/// </summary>
		JsonToken TokenType { get; }
		
		/// <summary>
		/// The value of the current token. For string, this will be a string. For datetime, DateTime. For integer, long.
		/// For float, double. Null token type will result in null value. Boolean, bool. Not applicable to anything
		/// else.
		/// </summary>
		object Value { get; }
		
		/// <summary>
		/// The current serialization state. As we recurse, the state changes. Tracking this allows us to know
		/// what's expected of us, and where we started.
		/// </summary>
		JsonState CurrentState { get; }
	}
	
	public static class _IJsonReaderExtensions
	{
		/// <summary>
		/// Convenience method for reading a single token and verifying the type is correct
		/// </summary>
		public static void Read(this IJsonReader This, JsonToken token)
		{
			// Checks before advancing, so on a mismatch the reader stays on the offending token.
			This.Expect(token);
			This.Read();
		}
		
		/// <summary>
		/// Convenience method to verify the type of the token without reading
		/// </summary>
		public static void Expect(this IJsonReader This, JsonToken token)
		{
			if (This.TokenType != token)
				throw new JsonException("Expected " + token + " but found " + This.TokenType);
		}
		
		/// <summary>
		/// Foreach-like iteration using traditional callbacks
		/// </summary>
		public static void DeserializeObject(this IJsonReader This, Action<string, IJsonReader> oneProperty)
		{
			This.Read(JsonToken.StartObject);
			while(This.TokenType == JsonToken.PropertyName)
			{
				string propName = (string)This.Value;
				This.Read();
				// The callback must leave the reader on the last token of the value it read.
				oneProperty(propName, This);
				This.Read();
			}
			This.Expect(JsonToken.EndObject);
		}
		
		/// <summary>
		/// Foreach-like iteration using traditional callbacks
		/// </summary>
		public static void DeserializeArray(this IJsonReader This, Action<int, IJsonReader> oneItem)
		{
			This.Read(JsonToken.StartArray);
			// Index counts elements from zero, in document order.
			int index = 0;
			while(This.TokenType != JsonToken.EndArray)
			{
				oneItem(index, This);
				This.Read();
				index++;
			}
			This.Expect(JsonToken.EndArray);
		}
	}
}
