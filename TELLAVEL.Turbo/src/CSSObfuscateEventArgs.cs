namespace TELLAVEL.Turbo
{
	/// <summary>
	/// Implements an event to pass to <see cref="CSSObfuscator.OnObfuscateToken"/>.
	/// </summary>
	public class CSSObfuscateEventArgs : BaseObfuscateEventArgs<CSSObfuscator.TokenType>
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		internal CSSObfuscateEventArgs(CSSObfuscator obfuscator, BaseObfuscator<CSSObfuscator.TokenType>.Context c, bool optimize, BaseObfuscator<CSSObfuscator.TokenType>.Token token)
			: base(obfuscator, c, optimize, token)
		{
		}

		/// <summary>
		/// Gets a previous token excluding whitespaces and comments.
		/// </summary>
		public override BaseObfuscator<CSSObfuscator.TokenType>.Token GetLastTokenExcludingWhitespacesComments(int position)
		{
			// This is the CSS counterpart of the JS helper and skips whitespace and comments in
			// the same way.
			return _CSSContext_Extensions.GetLastExcludingWhitespacesComments(_context, position);
		}
	}
}
