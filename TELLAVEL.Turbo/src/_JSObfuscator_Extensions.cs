using System;

namespace TELLAVEL.Turbo
{
	/// <summary>
	/// Implements JS obfuscator context extensions.
	/// </summary>
	static class _JSContext_Extensions
	{
		internal static BaseObfuscator<JSObfuscator.TokenType>.Token GetLastExcludingWhitespacesComments(this BaseObfuscator<JSObfuscator.TokenType>.Context This, int position)
		{
			// Whitespace and comment tokens are skipped, so the token returned is the closest one
			// that affects meaning.
			return This.GetLast(position, t => (t == JSObfuscator.TokenType.Whitespace) || (t == JSObfuscator.TokenType.Comment));
		}
	}

	/// <summary>
	/// Implements JS obfuscator token extensions
	/// </summary>
	public static class _JSObfuscatorToken_Extensions
	{
		/// <summary>
		/// Gets literal value.
		/// </summary>
		public static string GetLiteralValue(this BaseObfuscator<JSObfuscator.TokenType>.Token This)
		{
			if (This.Type != JSObfuscator.TokenType.Literal)
				throw new ArgumentException("this");

			// The first and last characters are taken to be quotes: '"ab"' gives 'ab'.
			return This.Text.Substring(1, This.Text.Length - 2);
		}

		/// <summary>
		/// Sets literal value.
		/// </summary>
		public static void SetLiteralValue(this BaseObfuscator<JSObfuscator.TokenType>.Token This, string value)
		{
			if (This.Type != JSObfuscator.TokenType.Literal)
				throw new ArgumentException("this");

			// Double quotes are always added and the value is not escaped, so a value holding '"'
			// yields a broken literal.
			This.Text = "\"" + value + "\"";
		}
	}
}
