/*
 * Signals malformed JSON text, or a token that is not the expected kind.
 */
using System;

namespace TELLAVEL.JSON
{
	public class JsonException : Exception
	{
		public JsonException() { }
		public JsonException(string message) : base(message) { }
	}
}
