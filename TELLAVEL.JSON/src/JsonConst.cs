/*
 * Shared constants for the reader and writer: the punctuation the writer emits, the token kinds a
 * reader reports, the nesting states both keep on a stack, and the styles for quoting strings.
 */
using System;
using System.ComponentModel.Design;

namespace TELLAVEL.JSON
{
	public static class JsonConst
	{
		public const string StartObject = "{";
		public const string EndObject = "}";
		public const string StartArray = "[";
		public const string EndArray = "]";
		public const string PropertyEquals = ":";
	}
	
	public enum JsonToken
	{
		None,
		StartObject,
		StartArray,
		EndObject,
		EndArray,
		PropertyName,
		Integer,
		Float,
		String,
		Boolean,
		DateTime,
		Null
	}
	
	public enum JsonState
	{
		None = 0,
		Object = 11,
		ObjectValue = 12,
		Array = 21
	}
	
	public enum StringQuoteType
	{
		Single,
		Double,
		// The one of the two that the string holds fewer of, so fewer quotes need escaping.
		Auto
	}
	
	public static class _StringQuoteType_Extensions
	{
		public static char GetCharacter(this StringQuoteType This)
		{
			switch(This)
			{
			case StringQuoteType.Single: return '\'';
			case StringQuoteType.Double: return '"';
			// Auto has no character of its own and ends up here, so callers must resolve it to
			// Single or Double first, as JsonEscape does.
			default: throw new ArgumentOutOfRangeException("this");
			}
		}
	}
}
