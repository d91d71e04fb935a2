/*
 * Turns a string into a quoted literal. It resolves Auto, opens with the chosen quote, and escapes
 * backslash, control characters and only the chosen quote character, then closes with that same
 * quote.
 */
using System;
using System.Linq;
using System.Text;

namespace TELLAVEL.JSON
{
	public static class _StringExtensions
	{
		public static string JsonEscape(this string This) { return JsonEscape(This, StringQuoteType.Double); }
		public static string JsonEscape(this string This, StringQuoteType quoteType)
		{
			if (quoteType == StringQuoteType.Auto)
				quoteType = This.Count(c => c == '"') > This.Count(c => c == '\'') ? StringQuoteType.Single : StringQuoteType.Double;
			StringBuilder sb = new StringBuilder();
			sb.Append(quoteType.GetCharacter());
			for(int x = 0; x < This.Length; x++)
			{
				switch(This[x])
				{
				case '\r': sb.Append("\\r"); break;
				case '\n': sb.Append("\\n"); break;
				case '\t': sb.Append("\\t"); break;
				case '\f': sb.Append("\\f"); break;
				case '\b': sb.Append("\\b"); break;
				case '\\': sb.Append("\\\\"); break;
				case '\'': case '"':
					// Only the enclosing quote needs a backslash; the other quote is copied as it
					// is.
					if (This[x] == quoteType.GetCharacter())
						sb.Append("\\");
					sb.Append(This[x]);
					break;
				default:
					// Other control characters take the \u form, e.g. "\u0001".
					if (This[x] < ' ')
						sb.Append("\\u").Append(((int)This[x]).ToString("x4"));
					else
						sb.Append(This[x]);
					break;
				}
			}
			sb.Append(quoteType.GetCharacter());
			return sb.ToString();
		}
	}
}
