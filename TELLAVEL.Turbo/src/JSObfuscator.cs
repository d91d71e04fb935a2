using System;
using System.Collections.Generic;
using System.Text;

namespace TELLAVEL.Turbo
{
	/// <summary>
	/// Drops comments and needless whitespace from a script and writes the identifiers given to
	/// ObfuscateId under their obfuscated names.
	/// </summary>
	public class JSObfuscator : BaseObfuscator<JSObfuscator.TokenType>
	{
		public enum TokenType
		{
			Whitespace,
			Comment,
			Literal,
			Identifier,
			Keyword,
			Symbol
		}
		private static Dictionary<string, string> _bracketsDic = new Dictionary<string, string>() { { "{", "}" }, { "[", "]" }, { "(", ")" } };
		// "className" is no keyword of the language; it is read as one so that CSSObfuscator finds
		// the class names a script assigns.
		private static HashSet<string> _keywords = new HashSet<string>() { "break", "case", "catch", "class", "const", "continue", "debugger", "default", "delete", "do", "else", "enum", "export", "extends", "false", "finally", "for", "function", "if", "implements", "import", "in", "instanceof", "interface", "let", "new", "null", "package", "private", "protected", "public", "return", "static", "super", "switch", "this", "throw", "true", "try", "typeof", "var", "void", "while", "with", "yield", "await", "className" };
		// A '/' after these keywords divides; after any other keyword it starts a regular expression.
		private static HashSet<string> _valueKeywords = new HashSet<string>() { "this", "super", "null", "true", "false" };
		// A line break after these keywords always ends the statement.
		private static HashSet<string> _restrictedKeywords = new HashSet<string>() { "return", "break", "continue", "throw", "yield" };
		// Every prefix of a symbol is listed too, because symbols are read one character at a time.
		private static HashSet<string> _symbols = new HashSet<string>() { "==", "===", "!=", "!==", "<=", ">=", "<<", "<<=", ">>", ">>=", ">>>", ">>>=", "+=", "-=", "*=", "/=", "%=", "&=", "|=", "^=", "**", "**=", "&&", "&&=", "||", "||=", "??", "??=", "?.", "++", "--", "=>", "..", "..." };
		private static HashSet<string> _expressionEnds = new HashSet<string>() { ")", "]", "}", "++", "--" };
		private static HashSet<string> _statementStarts = new HashSet<string>() { "{", "!", "~", "++", "--", "#" };
		// After a '}' that may close a function body, these may start a new statement too.
		private static HashSet<string> _statementStartsAfterBrace = new HashSet<string>(_statementStarts) { "(", "[", "+", "-", "/", "/=" };
		public event EventHandler<JSObfuscateEventArgs> TryObfuscate;

		protected override bool CanBeUsedAsId(string id)
		{
			return !_keywords.Contains(id);
		}

		internal override Dictionary<string, string> BracketsDic
		{
			get { return _bracketsDic; }
		}

		internal override void SkipWhiteSpacesComments(Context c, int position)
		{
			base.SkipTokens(c, position, true, TELLAVEL.DotNetUtils.InclusionMode.OnlyIncluded, new[]
			{
				new Token(TokenType.Comment, null),
				new Token(TokenType.Whitespace, null)
			});
		}

		protected virtual void OnTryObfuscate(JSObfuscateEventArgs e)
		{
			if (TryObfuscate != null)
				TryObfuscate(this, e);
		}

		/// <summary>
		/// Numbers and regular expressions are read as identifiers: they are written as they are and
		/// never renamed.
		/// </summary>
		internal override Token ReadToken(Context context)
		{
			int _charCode = context.Reader.Read();
			if (_charCode == -1)
				return null;
			char c = (char)_charCode;
			if (char.IsWhiteSpace(c))
				return new Token(TokenType.Whitespace, ReadWhile(context, c.ToString(), char.IsWhiteSpace));
			if (c == '"' || c == '\'' || c == '`')
				return new Token(TokenType.Literal, ReadQuoted(context, c));
			if (char.IsLetterOrDigit(c) || c == '_' || c == '$')
			{
				string s = ReadWhile(context, c.ToString(), ch => char.IsLetterOrDigit(ch) || ch == '_' || ch == '$' || char.IsDigit(c) && ch == '.');
				return new Token(_keywords.Contains(s) ? TokenType.Keyword : TokenType.Identifier, s);
			}
			if (c == '/')
			{
				switch (context.Reader.Peek())
				{
					case '/':
						return new Token(TokenType.Comment, ReadWhile(context, "/", ch => ch != '\r' && ch != '\n'));
					case '*':
						var sb = new StringBuilder("/");
						while ((_charCode = context.Reader.Read()) != -1)
						{
							sb.Append((char)_charCode);
							if (sb.Length > 3 && sb[sb.Length - 2] == '*' && sb[sb.Length - 1] == '/')
								break;
						}
						return new Token(TokenType.Comment, sb.ToString());
				}
				if (IsRegexAllowed(context))
					return new Token(TokenType.Identifier, ReadWhile(context, ReadQuoted(context, c), char.IsLetter));
			}
			string symbol = c.ToString();
			while ((_charCode = context.Reader.Peek()) != -1 && _symbols.Contains(symbol + (char)_charCode))
				symbol += (char)context.Reader.Read();
			return new Token(TokenType.Symbol, symbol);
		}

		private static string ReadWhile(Context context, string start, Func<char, bool> test)
		{
			var sb = new StringBuilder(start);
			int _charCode;
			while ((_charCode = context.Reader.Peek()) != -1 && test((char)_charCode))
				sb.Append((char)context.Reader.Read());
			return sb.ToString();
		}

		/// <summary>
		/// Reads up to the closing quote that no backslash escapes; for a regular expression ('/') a
		/// slash inside a character class [...] does not close it, and in a template (`) each ${...}
		/// is read token by token.
		/// </summary>
		private string ReadQuoted(Context context, char quote)
		{
			var sb = new StringBuilder(quote.ToString());
			bool inClass = false;
			int _charCode;
			while ((_charCode = context.Reader.Read()) != -1)
			{
				char c = (char)_charCode;
				sb.Append(c);
				if (c == '\\' && context.Reader.Peek() != -1)
					sb.Append((char)context.Reader.Read());
				else if (quote == '/' && (c == '[' || c == ']'))
					inClass = c == '[';
				else if (c == quote && !inClass)
					break;
				else if (quote == '`' && c == '$' && context.Reader.Peek() == '{')
				{
					// The tokens are listed while they are read, so that a '/' among them is told
					// apart as in the script.
					int count = context.AllTokens.Count, depth = 0;
					Token t;
					while ((t = ReadToken(context)) != null)
					{
						context.AllTokens.Add(t);
						sb.Append(t.Text);
						depth += t.Text == "{" ? 1 : t.Text == "}" ? -1 : 0;
						if (depth == 0)
							break;
					}
					context.AllTokens.RemoveRange(count, context.AllTokens.Count - count);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// A '/' starts a regular expression unless the last token read ends an operand.
		/// </summary>
		private static bool IsRegexAllowed(Context context)
		{
			for (int i = context.AllTokens.Count - 1; i >= 0; i--)
			{
				var t = context.AllTokens[i];
				switch (t.Type)
				{
					case TokenType.Whitespace:
					case TokenType.Comment:
						continue;
					case TokenType.Symbol:
						return t.Text != ")" && t.Text != "]" && t.Text != "}";
					case TokenType.Keyword:
						return !_valueKeywords.Contains(t.Text);
					default:
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Whitespace and comments are dropped; a line break among them is written as "\n" where
		/// it may end a statement, else a space where the two tokens would run together.
		/// </summary>
		internal override void Obfuscate_Token(Context c, bool optimize, StringBuilder sb, Token token, Token lastToken)
		{
			OnTryObfuscate(new JSObfuscateEventArgs(this, c, optimize, token));
			if (token.Type == TokenType.Whitespace || token.Type == TokenType.Comment)
				return;
			var previous = c.GetLastExcludingWhitespacesComments(1);
			bool lineBreak = false;
			for (int i = 1; previous != null && c.GetLast(i) != previous; i++)
				lineBreak |= c.GetLast(i).Text.IndexOfAny(new[] { '\r', '\n' }) >= 0;
			if (lineBreak && IsLineBreakNeeded(previous, token))
				sb.Append('\n');
			else if (previous != null && IsSpaceNeeded(sb[sb.Length - 1], token.Text[0], previous))
				sb.Append(' ');
			string obfId;
			sb.Append(token.Type == TokenType.Identifier && _identifiers.TryGetValue(token.Text, out obfId) ? obfId : token.Text);
		}

		/// <summary>
		/// A statement may end at a line break after "return" and the like, and between a token that
		/// may end an expression and one that may start a statement.
		/// </summary>
		private static bool IsLineBreakNeeded(Token previous, Token next)
		{
			if (previous.Type == TokenType.Keyword && _restrictedKeywords.Contains(previous.Text))
				return true;
			if (previous.Type == TokenType.Symbol && !_expressionEnds.Contains(previous.Text))
				return false;
			return next.Type != TokenType.Symbol || (previous.Text == "}" ? _statementStartsAfterBrace : _statementStarts).Contains(next.Text);
		}

		private static bool IsSpaceNeeded(char last, char next, Token previous)
		{
			Func<char, bool> isWord = ch => char.IsLetterOrDigit(ch) || ch == '_' || ch == '$';
			return isWord(last) && isWord(next) || last == next && (last == '+' || last == '-' || last == '/') || next == '.' && char.IsDigit(previous.Text[0]);
		}

		/// <summary>
		/// Gives back the names of the identifiers that ObfuscateId renamed; the rest is kept as it is.
		/// </summary>
		public override string Clarify(string obfuscatedContents)
		{
			var c = new Context(obfuscatedContents);
			var sb = new StringBuilder();
			Token t;
			while ((t = GetNext(c)) != null)
				sb.Append(t.Type == TokenType.Identifier && _revIdentifiers.ContainsKey(t.Text) ? ClarifyId(t.Text) : t.Text);
			return sb.ToString();
		}
	}
}
