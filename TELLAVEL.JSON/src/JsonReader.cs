/*
 * Pull-style tokenizer over a TextReader that scans tokens lazily: Read only marks the current
 * token as used, and the next token is scanned the first time TokenType or Value is asked for. A
 * stack of JsonState values tracks nesting. The stack lets the same quoted text become a property
 * name inside an object and a string value elsewhere, and makes misplaced brackets fail. Besides
 * standard JSON it accepts single-quoted strings, bare identifier property names and new Date(...)
 * values.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace TELLAVEL.JSON
{
	public class JsonReader : IJsonReader
	{
		TextReader _tr;
		JsonState _currentState;
		JsonToken _tokenType;
		// Starts on the token None, which the first Read() leaves.
		bool _tokenReady = true;
		object _value;
		/// <summary>
		/// True right after an object or array opens and before its first item, so that a leading
		/// comma can be rejected.
		/// </summary>
		bool _first;
		Stack<JsonState> _stack = new Stack<JsonState>();
		
		public JsonReader(TextReader tr)
		{
			_tr = tr;
		}
		
		public JsonState CurrentState { get { return _currentState; } }
		
		public JsonToken TokenType
		{
			get {
				if (!_tokenReady)
					ReadToken();
				return _tokenType; }
		}
		
		public object Value
		{
			get
			{
				if (!_tokenReady)
					ReadToken();
				return _value;
			}
		}
		
		/// <summary>
		/// Counts stack entries, so a property whose value has not been read yet adds one level
		/// beyond its object.
		/// </summary>
		public int Depth { get { return _stack.Count; } }
		
		public void Read()
		{
			// A token nobody looked at is still passed over.
			if (!_tokenReady)
				ReadToken();
			_tokenReady = false;
		}
		
		void PushState(JsonState s)
		{
			_currentState = s;
			_stack.Push(s);
			_first = true;
		}
		
		/// <summary>
		/// Returns to the enclosing state, or to None at the top. _first becomes false because the
		/// closed container counted as an item of its parent.
		/// </summary>
		void PopState()
		{
			_stack.Pop();
			_first = false;
			if (_stack.Count == 0)
			{
				_currentState = JsonState.None;
			}
			else
			{
				_currentState = _stack.Peek();
			}
		}
		
		void VerifyState(params JsonState[] states)
		{
			for(int k = 0; k < states.Length; k++)
				if (states[k] == _currentState)
					return;
			StringBuilder sb = new StringBuilder("Expected states ");
			foreach (var state in states)
			{
				sb.Append(state.ToString());
				sb.Append(", ");
			}
			sb.Append("but encountered ");
			sb.Append(_currentState);
			
			throw new InvalidOperationException(sb.ToString());
		}
		
		/// <summary>
		/// A value may appear only at the top level, after a property name, or inside an array. A
		/// bare value directly inside an object throws.
		/// </summary>
		void VerifyStateValue() { VerifyState(JsonState.None, JsonState.ObjectValue, JsonState.Array); }
		
		void ReadToken()
		{
			// Clears the previous value, so tokens that have none, such as brackets, report null.
			_value = null;
			bool nextStep = true;
			// These flags live for one scan only, so at most one comma and one minus sign may come
			// before a token.
			bool comma = false;
			bool negative = false;
			while(nextStep)
			{
				nextStep = false;
				// Peek returns -1 at end of input, which the cast turns into a character that no
				// case matches; the token is then None.
				char c = (char)_tr.Peek();
				switch(c)
				{
				case '{':
					// FoundValue first pops a pending ObjectValue, so the new object takes over
					// the property's value slot. Its closing brace then returns straight to the
					// enclosing object.
					FoundValue();
					PushState(JsonState.Object);
					_tokenType = JsonToken.StartObject;
					_tr.Read();
					break;
				case '}':
					// Closing is allowed only from Object. A property name still waiting for its
					// value leaves the state at ObjectValue, so the brace throws here.
					VerifyState(JsonState.Object);
					PopState();
					_tokenType = JsonToken.EndObject;
					_tr.Read();
					break;
				case '[':
					FoundValue();
					PushState(JsonState.Array);
					_tokenType = JsonToken.StartArray;
					_tr.Read();
					break;
				case ']':
					VerifyState(JsonState.Array);
					PopState();
					_tokenType = JsonToken.EndArray;
					_tr.Read();
					break;
				case '\'': case '"':
					_tr.Read();
					StringBuilder sb = new StringBuilder();
					// Reads up to the same quote character that opened the string, so a string
					// opened with ' may hold unescaped double quotes, and the reverse.
					for(int r = _tr.Read(); r != c; r = _tr.Read())
					{
						if (r == -1)
							throw new JsonException("unterminated string.");
						char x = (char)r;
						if (x == '\\')
						{
							char n = (char)_tr.Read();
							switch(n)
							{
							case 'b': sb.Append('\b'); break;
							case 'f': sb.Append('\f'); break;
							case 'r': sb.Append('\r'); break;
							case 'n': sb.Append('\n'); break;
							case 't': sb.Append('\t'); break;
							case '\\': sb.Append('\\'); break;
							case '/': sb.Append('/'); break;
							case 'u':
								// Four hex digits give the character's code, e.g. "\u0009" is a tab.
								char[] hex = new char[4];
								int code;
								if (_tr.ReadBlock(hex, 0, 4) < 4 || !int.TryParse(new string(hex), System.Globalization.NumberStyles.AllowHexSpecifier, null, out code))
									throw new JsonException("bad unicode escape '\\u" + new string(hex) + "'.");
								sb.Append((char)code);
								break;
							// An escaped quote is accepted only when it matches the enclosing
							// quote. This mirrors JsonEscape, which escapes only that one.
							case '\'': case '"':
								if (n == c)
									sb.Append(n);
								else
									throw new JsonException("bad character '" + n + "' after '\\'.");
								break;
							default:
								throw new JsonException("bad character '" + n + "' after '\\'.");
							}
						}
						else
							sb.Append(x);
					}
					_value = sb.ToString();
					// Inside an object a string must be a key. The colon is consumed here and
					// ObjectValue is pushed, so the next token is taken as the key's value.
					if (_currentState == JsonState.Object)
					{
						Expect(':');
						_tokenType = JsonToken.PropertyName;
						PushState(JsonState.ObjectValue);
					}
					else
					{
						_tokenType = JsonToken.String;
						FoundValue();
					}
					break;
				case ',':
					// A comma right after { or [ is rejected. Any other comma is skipped, and the
					// loop goes on to the token after it.
					if (_first) throw new JsonException("found comma before any items in the list.");
					if (comma) throw new JsonException("too many commas.");
					nextStep = true;
					comma = true;
					_tr.Read();
					break;
				case '-':
					if (negative) throw new JsonException("too many minus signs.");
					_tr.Read();
					nextStep = true;
					negative = true;
					break;
				default:
					if (c == '\t' || c == '\n' || c == '\r' || c == ' ')
					{
						nextStep = true;
						_tr.Read();
					}
					else
					{
						if (char.IsLetter(c) || c == '_')
						{
							string name = ReadIdentifier();
							switch(name)
							{
							case "true": case "false":
								FoundValue();
								_value = bool.Parse(name);
								_tokenType = JsonToken.Boolean;
								break;
							case "null":
								FoundValue();
								_tokenType = JsonToken.Null;
								_value = null;
								break;
							// Months are written zero-based, as JavaScript's Date counts them, so
							// 1 is added back below: a month field of 0 is read as January, month
							// 1.
							case "new": // special case of a new datetime object
								string typ = ReadIdentifier();
								if (typ != "Date")
									throw new JsonException("Expected \"Date\" after \"new\" but found \"" + typ + "\"");
								Expect('(');
								int y = (int)ReadNumber();
								Expect(',');
								int m = (int)ReadNumber() + 1;
								Expect(',');
								int d = (int)ReadNumber();
								Expect(',');
								int hh = (int)ReadNumber();
								Expect(',');
								int mm = (int)ReadNumber();
								Expect(',');
								int ss = (int)ReadNumber();
								Expect(',');
								int ms = (int)ReadNumber();
								Expect(')');
								VerifyStateValue();
								_tokenType = JsonToken.DateTime;
								_value = new DateTime(y, m, d, hh, mm, ss, ms);
								FoundValue();
								break;
							// Any other identifier is taken as an unquoted property name. It must
							// be followed by a colon and appear inside an object.
							default:
								Expect(':');
								VerifyState(JsonState.Object);
								PushState(JsonState.ObjectValue);
								_tokenType = JsonToken.PropertyName;
								_value = name;
								break;
							}
						}
						else if (char.IsDigit(c))
						{
							long num = ReadNumber();
							// Digits are read unsigned and negated afterwards.
							if (negative) num = -num;
							FoundValue();
							// read in the float portion
							if ((char)_tr.Peek() == '.')
							{
								_tr.Read();
								int len;
								// len counts leading zeros too, so ".05" gives fnum 5 and len 2,
								// hence a fraction of 0.05.
								long fnum = ReadNumber(out len);
								double frac = fnum / Math.Pow(10, len);
								// num is already negative here, so the fraction is subtracted:
								// "-1.5" gives num -1 and frac 0.5, and -1 - 0.5 = -1.5.
								_value = negative ? num - frac : num + frac;
								_tokenType = JsonToken.Float;
							}
							else
							{
								_value = num;
								_tokenType = JsonToken.Integer;
							}
							// read in the exponent, e.g. "1.5e3" gives 1500 and "2E-2" gives 0.02
							char ec = (char)_tr.Peek();
							if (ec == 'e' || ec == 'E')
							{
								_tr.Read();
								bool negativeExp = (char)_tr.Peek() == '-';
								if (negativeExp || (char)_tr.Peek() == '+')
									_tr.Read();
								double pow = Math.Pow(10, ReadNumber());
								_value = negativeExp ? Convert.ToDouble(_value) / pow : Convert.ToDouble(_value) * pow;
								_tokenType = JsonToken.Float;
							}
						}
						else if (_tr.Peek() == -1)
							_tokenType = JsonToken.None;
						else
							throw new JsonException("unexpected character '" + c + "'.");
					}
					break;
				}
			}
			
			// Let it be known that the token is all ready to go
			_tokenReady = true;
		}
		
		/// <summary>
		/// Collects letters, digits and underscores after any whitespace. It returns an empty
		/// string when none follow, which is how a missing type name after new shows up in the
		/// error.
		/// </summary>
		string ReadIdentifier()
		{
			SkipWhiteSpaces();
			StringBuilder sb = new StringBuilder();
			while(char.IsLetterOrDigit((char)_tr.Peek()) || (char)_tr.Peek() == '_')
			{
				sb.Append((char)_tr.Read());
			}
			return sb.ToString();
		}
		
		/// <summary>
		/// Called once per value. It checks that a value is allowed here and, after a property
		/// name, pops ObjectValue so the object expects its next key or its closing brace.
		/// </summary>
		void FoundValue()
		{
			VerifyStateValue();
			if (_currentState == JsonState.ObjectValue)
				PopState();
			_first = false;
		}
		
		long ReadNumber()
		{
			int digits;
			return ReadNumber(out digits);
		}
		
		/// <summary>
		/// Parses decimal digits after whitespace, so "042" gives 42 with digits 3. It throws when
		/// no digit follows.
		/// </summary>
		long ReadNumber(out int digits)
		{
			SkipWhiteSpaces();
			long ret = 0;
			bool readOne = false;
			digits = 0;
			while(char.IsDigit((char)_tr.Peek()))
			{
				readOne = true;
				digits++;
				ret = ret * 10 + _tr.Read() - '0';
			}
			if (!readOne)
				throw new JsonException("expected a digit but found '" + ((char)_tr.Peek()) + "'");
			return ret;
		}
		
		/// <summary>
		/// Skips whitespace and consumes exactly one character, throwing if it is not p. At end of
		/// input the character read never matches.
		/// </summary>
		void Expect(char p)
		{
			SkipWhiteSpaces();
			char c = (char)_tr.Read();
			if (c != p)
				throw new JsonException("expected '" + p + "' but found '" + c + "'");
		}
		
		void SkipWhiteSpaces()
		{
			while(char.IsWhiteSpace((char)_tr.Peek()))
				_tr.Read();
		}
	}
}
