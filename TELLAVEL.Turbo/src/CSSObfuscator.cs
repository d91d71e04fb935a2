using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TELLAVEL.DotNetUtils;
using TELLAVEL.JSON;
using TELLAVEL.Turbo;

namespace TELLAVEL.Turbo
{
	public class CSSObfuscator : BaseObfuscator<CSSObfuscator.TokenType>
	{
		public enum TokenType
		{
			WhiteSpace,
			Comment,
			ElementTagName,
			ElementId,
			ElementClass,
			PseudoClass,
			AttributeName,
			AttributeValue,
			Symbol,
			RuleName,
			RuleValue
		}
		/// <summary>
		/// Opening-to-closing bracket pairs handed to the base class through BracketsDic; it is
		/// static, so all instances share it.
		/// </summary>
		private static Dictionary<string, string> _bracketsDic = new Dictionary<string, string>() { { "{", "}" }, { "[", "]" }, { "(", ")" } };
		public event EventHandler<CSSObfuscateEventArgs> TryObfuscate;
		/// <summary>
		/// JS literal tokens already renamed by the className expression handler. They are compared
		/// by reference, so a literal reached from two className occurrences, as in a.className =
		/// b.className = "x", is renamed only once. The list grows for the life of this instance.
		/// </summary>
		private readonly List<JSObfuscator.Token> _literalTokens = new List<JSObfuscator.Token>();
		private readonly JSObfuscator _jsObfuscator;
		public CSSObfuscator(JSObfuscator jsObfuscator)
		{
			_jsObfuscator = jsObfuscator;
			_jsObfuscator.TryObfuscate += _jsObfuscator_TryObfuscate;
		}

		/// <summary>
		/// Returns true for every id, so this override rejects no candidate name.
		/// </summary>
		protected override bool CanBeUsedAsId(string id)
		{
			return true;
		}

		public string ObfuscateValues(string value, bool optimize)
		{
			return value.Split(new[] { " ", "\r", "\n", "\t" }, StringSplitOptions.RemoveEmptyEntries).Select(c => ObfuscateId(c, optimize)).GetJoinedString(" ", false, s => s);
		}

		public string ClarifyValues(string value)
		{
			return value.Split(new[] { " ", "\r", "\n", "\t" }, StringSplitOptions.RemoveEmptyEntries).Select(c => ClarifyId(c)).GetJoinedString(" ", false, s => s);
		}

		internal override Dictionary<string, string> BracketsDic
		{
			get { return _bracketsDic; }
		}

		/// <summary>
		/// Reads TPage.Current, so the JS handlers that use this property need a current page.
		/// </summary>
		protected bool OptimizeValuesInJS
		{
			get { return TPage.Current.OptimizeStyles; }
		}

		internal override void SkipWhiteSpacesComments(Context c, int position)
		{
			base.SkipTokens(c, position, true, TELLAVEL.DotNetUtils.InclusionMode.Inclusive, new[]
			{
				new Token(TokenType.Comment, null),
				new Token(TokenType.WhiteSpace, null)
			});
		}

		protected virtual void OnTryObfuscate(CSSObfuscateEventArgs e)
		{
			if (TryObfuscate != null)
				TryObfuscate(this, e);
		}

		/// <summary>
		/// Returns null at end of input. Only the first character is peeked before deciding. The
		/// rule-value branch leaves that character unread for ReadToken_RuleValue, while every
		/// other path consumes it first.
		/// </summary>
		internal override Token ReadToken(Context context)
		{
			int _charCode = context.Reader.Peek();
			if (_charCode == -1)
				return null;
			char c = (char)_charCode;
			// Inside a declaration such as "color: red", the last two meaningful tokens are
			// RuleName then ':', and the value is read whole up to ';'. A leading whitespace or
			// '/' goes to the normal path instead, so it becomes a WhiteSpace or Comment token
			// first.
			if (context.GetLastExcludingWhitespacesComments(0) != null && context.GetLastExcludingWhitespacesComments(1) != null)
			{
				if (context.GetLastExcludingWhitespacesComments(0).Type == TokenType.Symbol && context.GetLastExcludingWhitespacesComments(0).Text == ":")
					if (context.GetLastExcludingWhitespacesComments(1).Type == TokenType.RuleName)
						if (!char.IsWhiteSpace(c) && c != '/')
							return ReadToken_RuleValue(context, c);
			}
			context.Reader.Read();
			switch (c)
			{
				case '\"':
					return ReadToken_StringLiteral(context, c);
				case '/':
					return ReadToken_Slash(context);
				// These characters leave the switch and, being neither whitespace nor a letter,
				// reach the unknown-symbol exception.
				case '&':
				case '%':
				case '$':
				case '<':
				case '|':
				case '^':
				case '!':
				case '\\':
				case '-':
				case '\'':
					break;
				default:
					if (c == ';' || c == '{' || c == '}' || c == '(' || c == ')' || c == '[' || c == ']' || c == '.' || c == ',' || c == '#' || c == '*' || c == ':' || c == '~' || c == '+' || c == '=' || c == '>')
						return ReadToken_Symbol(context, c);
					break;
			}
			if (char.IsWhiteSpace(c))
				return ReadToken_WhiteSpace(context, c);
			if (char.IsLetter(c) || c == '_')
				return ReadToken_Identifier(context, c);
			// Digits and any other character not handled above also end here, so unsupported input
			// raises an exception instead of being copied.
			throw new CSSSyntaxException("Unknown symbol '" + c + "'.");
		}

		private Token ReadToken_Symbol(Context context, char c)
		{
			return new Token(TokenType.Symbol, c.ToString());
		}

		private Token ReadToken_WhiteSpace(Context context, char c)
		{
			StringBuilder sb = new StringBuilder(c.ToString());
			int _charCode;
			while ((_charCode = context.Reader.Peek()) != -1)
			{
				c = (char)_charCode;
				if (!char.IsWhiteSpace(c))
					break;
				sb.Append(c);
				context.Reader.Read();
			}
			return new Token(TokenType.WhiteSpace, sb.ToString());
		}

		/// <summary>
		/// Because c was peeked and not read, each step appends it, consumes it and peeks the next
		/// character. The ';' stays in the reader and becomes a Symbol token, and end of input also
		/// ends the value.
		/// </summary>
		private Token ReadToken_RuleValue(Context context, char c)
		{
			StringBuilder sb = new StringBuilder();
			while (c != ';')
			{
				sb.Append(c);
				context.Reader.Read();
				int _ch = context.Reader.Peek();
				if (_ch == -1)
					break;
				c = (char)_ch;
			}
			return new Token(TokenType.RuleValue, sb.ToString());
		}

		/// <summary>
		/// Letters, digits, '_' and '-' continue the name. Its type comes from the previous
		/// meaningful symbol: '.' gives a class, '#' an id, ';' or '{' a rule name, '[' an
		/// attribute name and ':' a pseudo-class. In "a:hover", hover becomes a PseudoClass here
		/// because the token before ':' is a tag name, not a RuleName. Anything else gives a tag
		/// name.
		/// </summary>
		private Token ReadToken_Identifier(Context context, char c)
		{
			StringBuilder sb = new StringBuilder(c.ToString());
			int _charCode;
			while ((_charCode = context.Reader.Peek()) != -1)
			{
				c = (char)_charCode;
				if (!char.IsLetterOrDigit(c) && c != '_' && c != '-')
					break;
				context.Reader.Read();
				sb.Append(c);
			}
			string s = sb.ToString();
			var lastToken = context.GetLastExcludingWhitespacesComments(0);
			if (lastToken != null && lastToken.Type == TokenType.Symbol)
			{
				switch (lastToken.Text)
				{
					case ".":
						return new Token(TokenType.ElementClass, s);
					case "#":
						return new Token(TokenType.ElementId, s);
					case ";":
					case "{":
						return new Token(TokenType.RuleName, s);
					case "[":
						return new Token(TokenType.AttributeName, s);
					case ":":
						return new Token(TokenType.PseudoClass, s);
				}
			}
			return new Token(TokenType.ElementTagName, s);
		}

		private Token ReadToken_Slash(Context context)
		{
			int _charCode = context.Reader.Peek();
			if (_charCode == -1)
				throw new CSSSyntaxException("Unexpected end of file after a '/'.");
			char c = (char)_charCode;
			switch (c)
			{
				case '*':
					context.Reader.Read();
					StringBuilder sb = new StringBuilder("/*");
					while ((_charCode = context.Reader.Read()) != -1)
					{
						c = (char)_charCode;
						sb.Append(c);
						if (c == '*' && context.Reader.Peek() == '/')
						{
							sb.Append((char)context.Reader.Read());
							break;
						}
					}
					return new Token(TokenType.Comment, sb.ToString());
				default:
					throw new CSSSyntaxException("The '/' symbol can only appear at the beginning of a comment.");
			}
		}

		/// <summary>
		/// Reads a double-quoted string, quotes included, with no escape handling. It is accepted
		/// only as an attribute value right after '=', as in [type="text"].
		/// </summary>
		private Token ReadToken_StringLiteral(Context context, char c)
		{
			StringBuilder stringBuilder = new StringBuilder(c.ToString());
			int _charCode;
			while ((_charCode = context.Reader.Read()) != -1)
			{
				c = (char)_charCode;
				if (c == '"')
					break;
				stringBuilder.Append(c);
			}
			if (c != '"')
				throw new CSSSyntaxException("Unexpected end of file when reading a string literal.");
			stringBuilder.Append(c);
			if (context.GetLastExcludingWhitespacesComments(0).Type == TokenType.Symbol && context.GetLastExcludingWhitespacesComments(0).Text == "=")
				return new Token(TokenType.AttributeValue, stringBuilder.ToString());
			throw new CSSSyntaxException("Unexpected string literal '" + stringBuilder + "'.");
		}

		/// <summary>
		/// Identifiers are checked for the helper calls, and keywords for className; other token
		/// types are left alone.
		/// </summary>
		private void _jsObfuscator_TryObfuscate(object sender, JSObfuscateEventArgs e)
		{
			switch (e.Token.Type)
			{
				case JSObfuscator.TokenType.Identifier:
					JSObfuscate_Identifier(e);
					break;
				case JSObfuscator.TokenType.Keyword:
					JSObfuscate_Keyword(e);
					break;
			}
		}

		private void JSObfuscate_Identifier(JSObfuscateEventArgs e)
		{
			switch (e.Token.Text)
			{
				case "$":
					JSObfuscate_Identifier_DollarSign(e);
					break;
				case "AddClass":
				case "RemoveClass":
				case "HasClass":
					JSObfuscate_Identifier_ClassMethods(e);
					break;
				case "Find":
				case "FindFirst":
				case "FindChildren":
				case "FindFirstChild":
					JSObfuscate_Identifier_FindMethods(e);
					break;
			}
		}

		private void JSObfuscate_Identifier_DollarSign(JSObfuscateEventArgs e)
		{
			JSObfuscate_Identifier_MethodWithFirstArgument(e);
		}

		private void JSObfuscate_Identifier_ClassMethods(JSObfuscateEventArgs e)
		{
			JSObfuscate_Identifier_MethodWithFirstArgument(e);
		}

		/// <summary>
		/// Applies to calls like $("a b") or AddClass("on"). When the tokens after the name are '('
		/// and a literal, the literal is rewritten as a whitespace-separated list of names.
		/// </summary>
		private void JSObfuscate_Identifier_MethodWithFirstArgument(JSObfuscateEventArgs e)
		{
			if (e.Expect(0, new JSObfuscator.Token(JSObfuscator.TokenType.Symbol, "("), new JSObfuscator.Token(JSObfuscator.TokenType.Literal, null)))
				e.Peek(1).SetLiteralValue(ObfuscateValues(e.Peek(1).GetLiteralValue(), OptimizeValuesInJS));
		}

		private void JSObfuscate_Identifier_FindMethods(JSObfuscateEventArgs e)
		{
			if (e.PrecededBy(1, new JSObfuscator.Token(JSObfuscator.TokenType.Symbol, ".")))
				if (e.Expect(0, new JSObfuscator.Token(JSObfuscator.TokenType.Symbol, "("), new JSObfuscator.Token(JSObfuscator.TokenType.Literal, null)))
				{
					var token = e.Peek(1);
					token.SetLiteralValue(Obfuscate(token.GetLiteralValue(), OptimizeValuesInJS));
				}
		}

		private void JSObfuscate_Keyword(JSObfuscateEventArgs e)
		{
			switch (e.Token.Text)
			{
				case "className":
					JSObfuscate_Keyword_ClassName(e);
					break;
			}
		}

		private void JSObfuscate_Keyword_ClassName(JSObfuscateEventArgs e)
		{
			JSObfuscate_Keyword_ClassName_Switch(e);
			JSObfuscate_Keyword_ClassName_Expression(e);
		}

		/// <summary>
		/// Handles switch (el.className) { case "a": ... }. Peek(0) and Peek(1) are the ')' and
		/// '{', so the scan starts at 2 with depth 1 and stops when that brace closes. The first
		/// literal after each case is renamed, including cases inside nested blocks.
		/// </summary>
		private void JSObfuscate_Keyword_ClassName_Switch(JSObfuscateEventArgs e)
		{
			if (JSObfuscate_Keyword_ClassName_Switch_Check_Before(e))
				if (JSObfuscate_Keyword_ClassName_Switch_Check_After(e))
				{
					JSObfuscator.Token t;
					int depth = 1;
					for (int j = 2; depth > 0; j++)
					{
						t = e.Peek(j);
						if (t.Type == JSObfuscator.TokenType.Keyword && t.Text == "case")
						{
							int j2 = 1;
							do
							{
								t = e.Peek(j + j2);
								j2++;
							} while (t.Type != JSObfuscator.TokenType.Literal);
							t.SetLiteralValue(ObfuscateValues(t.GetLiteralValue(), OptimizeValuesInJS));
						}
						else if (t.Type == JSObfuscator.TokenType.Symbol)
							switch (t.Text)
							{
								case "{":
									depth++;
									break;
								case "}":
									depth--;
									break;
							}
					}
				}
		}

		private bool JSObfuscate_Keyword_ClassName_Switch_Check_Before(JSObfuscateEventArgs e)
		{
			return true;
		}

		private bool JSObfuscate_Keyword_ClassName_Switch_Check_After(JSObfuscateEventArgs e)
		{
			return e.Expect(0
				, new JSObfuscator.Token(JSObfuscator.TokenType.Symbol, ")")
				, new JSObfuscator.Token(JSObfuscator.TokenType.Symbol, "{")
				, new JSObfuscator.Token(JSObfuscator.TokenType.Keyword, "case")
				, new JSObfuscator.Token(JSObfuscator.TokenType.Literal, null)
				, new JSObfuscator.Token(JSObfuscator.TokenType.Symbol, ":"));
		}

		/// <summary>
		/// Peek(pos) is read before pos is incremented, so after this loop pos already points past
		/// t, the first non-whitespace token.
		/// </summary>
		private void JSObfuscate_Keyword_ClassName_Expression(JSObfuscateEventArgs e)
		{
			JSObfuscator.Token t;
			int pos = 0;
			do
			{
				t = e.Peek(pos);
				pos++;
			} while (t.Type == JSObfuscator.TokenType.Whitespace);
			// Literals are renamed only after =, == or != and up to the next ';', or the '}' or the
			// end of the script that ends a statement without one; literals inside parentheses are
			// skipped, e.g. in a function call argument.
			if (t.Type == JSObfuscator.TokenType.Symbol)
				if (t.Text == "=" || t.Text == "==" || t.Text == "!=")
				{
					int parenthesisLevel = 0;
					for (int p = pos; ; p++)
					{
						JSObfuscator.Token literalToken = e.Peek(p);
						if (literalToken == null || literalToken.Type == JSObfuscator.TokenType.Symbol && (literalToken.Text == ";" || literalToken.Text == "}" && parenthesisLevel == 0))
							break;
						else if (literalToken.Type == JSObfuscator.TokenType.Literal)
						{
							if (parenthesisLevel == 0)
							{
								if (!_literalTokens.Exists(q => object.ReferenceEquals(q, literalToken)))
								{
									_literalTokens.Add(literalToken);
									literalToken.SetLiteralValue(ObfuscateValues(literalToken.GetLiteralValue(), OptimizeValuesInJS));
								}
							}
						}
						else if (literalToken.Type == JSObfuscator.TokenType.Symbol)
							switch (literalToken.Text)
							{
								case "(":
									parenthesisLevel++;
									break;
								case ")":
									parenthesisLevel--;
									break;
							}
					}
				}
		}

		internal override void Obfuscate_Token(Context c, bool optimize, StringBuilder sb, Token token, Token lastToken)
		{
			CSSObfuscateEventArgs e = new CSSObfuscateEventArgs(this, c, optimize, token);
			OnTryObfuscate(e);
			switch (token.Type)
			{
				case TokenType.WhiteSpace:
				case TokenType.Comment:
					Obfuscate_CommentWhiteSpace(c, optimize, sb, token, lastToken);
					break;
				case TokenType.ElementTagName:
				case TokenType.PseudoClass:
				case TokenType.AttributeName:
				case TokenType.AttributeValue:
				case TokenType.Symbol:
				case TokenType.RuleName:
				case TokenType.RuleValue:
					Obfuscate_NotObfuscatable(c, optimize, sb, token);
					break;
				case TokenType.ElementId:
				case TokenType.ElementClass:
					Obfuscate_Obfuscatable(c, optimize, sb, token);
					break;
			}
		}

		private void Obfuscate_CommentWhiteSpace(Context c, bool optimize, StringBuilder sb, Token token, Token lastToken)
		{
			// With optimize, whitespace and comments are dropped unless removing them would merge
			// two selector parts, e.g. "div .a" must not become "div.a", nor "div :hover" "div:hover".
			if (optimize)
			{
				// nextToken is the token that follows this whitespace or comment. For example, "a
				// , b" becomes "a,b" because ',' is not among the symbols listed below.
				var nextToken = Peek(c, 0);
				if (lastToken != null && nextToken != null)
					if ((lastToken.Type.IsIdentifier() || lastToken.Type == TokenType.Symbol && (lastToken.Text == "*" || lastToken.Text == "]" || lastToken.Text == ")"))
						&& (nextToken.Type.IsIdentifier() || nextToken.Type == TokenType.Symbol && (nextToken.Text == "." || nextToken.Text == "*" || nextToken.Text == "#" || nextToken.Text == "[" || nextToken.Text == ":")))
					{
						// At least one white space required, else rule matching would fail
						sb.Append(" ");
						return;
					}
			}
			else
				sb.Append(token.Text);
		}

		private void Obfuscate_NotObfuscatable(Context c, bool optimize, StringBuilder sb, Token token)
		{
			sb.Append(token.Text);
		}

		private void Obfuscate_Obfuscatable(Context c, bool optimize, StringBuilder sb, Token token)
		{
			sb.Append(ObfuscateId(token.Text, optimize));
		}

		/// <summary>
		/// Re-reads the CSS token by token, maps ids and classes back through ClarifyId and copies
		/// every other token's text unchanged.
		/// </summary>
		public override string Clarify(string obfuscatedContents)
		{
			var c = new Context(obfuscatedContents);
			var sb = new StringBuilder();
			Token token;
			while ((token = GetNext(c)) != null)
			{
				c.LockPosition(token);
				sb.Append(token.Type == TokenType.ElementId || token.Type == TokenType.ElementClass ? ClarifyId(token.Text) : token.Text);
			}
			return sb.ToString();
		}
	}
}
