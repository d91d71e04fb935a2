/*
 * Emits JSON-like text to a TextWriter or a StringBuilder through one write delegate chosen by the
 * constructor. A stack of JsonState values decides where each call is legal and when a comma goes
 * before an item. Property names are allowed only inside an object, and values only at the top
 * level, after a name or inside an array. It can also write bare property names, new Date(...)
 * values and references into an external string array, so the output is JavaScript rather than
 * strict JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Text.RegularExpressions;

namespace TELLAVEL.JSON
{
	public class JsonWriter
	{
		/// <summary>
		/// Names that match this identifier pattern are written without quotes; all others go
		/// through JsonEscape.
		/// </summary>
		static readonly Regex _rgxPropertyValid = new Regex(@"^[a-zA-Z_$](?:[a-zA-Z_$0-9])*$");
		static readonly string[] _builtinKeywords = new string[] {"if", "else", "while", "do", "if", "class", "function", "this"};
		
		TextWriter _tw;
		StringBuilder _sb;
		Action<string> _write;
		JsonState _currentState;
		bool _firstDone;
		Stack<JsonState> _stack = new Stack<JsonState>();
		/// <summary>
		/// _first stays true until a container's first item starts. _firstDone is set once
		/// CheckStart has handled the current item, so a nested call for the same item adds no
		/// second comma.
		/// </summary>
		bool _first = true;
		/// <summary>
		/// Collects the strings written with external set. Each reference in the output indexes
		/// into this list, in the order the strings were added.
		/// </summary>
		List<string> _externalStrings = new List<string>();
		
		public JsonWriter(TextWriter tw)
		{
			_tw = tw;
			_write = WriteTW;
			ExternalStringsVariable = "__JE";
			DefaultQuoteType = StringQuoteType.Double;
		}
		public JsonWriter(StringBuilder sb)
		{
			_sb = sb;
			_write = WriteSB;
			ExternalStringsVariable = "__JE";
			DefaultQuoteType = StringQuoteType.Double;
		}
		
		/// <summary>
		/// How to quote strings by default
		/// </summary>
		public StringQuoteType DefaultQuoteType { get; set; }
		
		public string ExternalStringsVariable { get; set; }
		
		public JsonState CurrentState { get { return _currentState; } }
		public IEnumerable<string> ExternalStrings { get { return _externalStrings; } }
		
		public void Write(string str) { _write(str); }
		
		public void StartObject()
		{
			VerifyStateValue();
			CheckStart();
			PushState(JsonState.Object);
			Write(JsonConst.StartObject);
		}
		public void EndObject()
		{
			VerifyState(JsonState.Object);
			PopState();
			Write(JsonConst.EndObject);
		}
		
		public void StartArray()
		{
			VerifyStateValue();
			CheckStart();
			PushState(JsonState.Array);
			Write(JsonConst.StartArray);
		}
		public void EndArray()
		{
			VerifyState(JsonState.Array);
			PopState();
			Write(JsonConst.EndArray);
		}
		
		public void PropertyName(string name) { PropertyName(name, false); }
		public void PropertyName(string name, bool forceEscape)
		{
			VerifyState(JsonState.Object);
			CheckStart();
			PushState(JsonState.ObjectValue);
			// forceEscape quotes even a valid identifier. The one-argument JsonEscape is used, so
			// the name is always quoted with double quotes.
			if (_rgxPropertyValid.IsMatch(name) && !forceEscape)
				Write(name);
			else
				Write(name.JsonEscape());
			Write(JsonConst.PropertyEquals);
		}
		
		/// <summary>
		/// Write any type of value
		/// </summary>
		public void Value(object value)
		{
			// IJsonSerializable is tested before the primitives. Unsigned integers widen to ulong,
			// while signed integers and enums go to long. Any other type, float, double and
			// decimal included, reaches the ArgumentException.
			if (value == null) Null();
			else if (value is IJsonSerializable) Value((IJsonSerializable)value);
			else if (value is byte) Value((ulong)(byte)value);
			else if (value is ushort) Value((ulong)(ushort)value);
			else if (value is uint) Value((ulong)(uint)value);
			else if (value is ulong) Value((ulong)value);
			else if (value is sbyte) Value((long)(sbyte)value);
			else if (value is short) Value((long)(short)value);
			else if (value is int) Value((long)(int)value);
			else if (value is long) Value((long)value);
			else if (value is DateTime) Value((DateTime)value);
			else if (value is bool) Value((bool)value);
			else if (value is string) Value((string)value);
			else if (value.GetType().IsEnum) Value((long)Convert.ChangeType(value, typeof(long)));
			else throw new ArgumentException("Failed to get JSON for value " + value.ToString());
		}
		public void Null()
		{
			Value_Begin();
			Write("null");
			Value_End();
		}
		public void Value(IJsonSerializable value)
		{
			// Value_Begin writes any comma and sets _firstDone, so if Serialize starts an object
			// or array, that call's own CheckStart adds none. In [a, b] the comma before b is
			// written only once.
			Value_Begin();
			value.Serialize(this);
			Value_End();
		}
		public void Value(long value)
		{
			Value_Begin();
			Write(value.ToString());
			Value_End();
		}
		public void Value(ulong value)
		{
			Value_Begin();
			Write(value.ToString());
			Value_End();
		}
		
		public void Value(string value) { Value(value, false, null); }
		public void Value(string value, bool external) { Value(value, external, null); }
		public void Value(string value, bool external, StringQuoteType? quoteType)
		{
			if (value == null) { Null(); return; }
			Value_Begin();
			if (external)
			{
				// The string goes into ExternalStrings and only a reference is written. With the
				// default variable name, the third external string becomes __JE[2].
				_externalStrings.Add(value);
				Write(ExternalStringsVariable);
				Write("[");
				Write((_externalStrings.Count - 1).ToString());
				Write("]");
			}
			else
				Write(value.JsonEscape(quoteType ?? DefaultQuoteType));
			Value_End();
		}
		
		public void Value(bool value)
		{
			Value_Begin();
			// bool.ToString gives True or False, hence the lowercasing.
			Write(value.ToString().ToLower());
			Value_End();
		}
		
		public void Value(DateTime value)
		{
			Value_Begin();
			// Month is written zero-based, as JavaScript's Date expects, so March is written as 2.
			// JsonReader adds the 1 back.
			Write(string.Format(
				"new Date({0}, {1}, {2}, {3}, {4}, {5}, {6})", value.Year, value.Month - 1, value.Day,
				value.Hour, value.Minute, value.Second, value.Millisecond));
			Value_End();
		}
		
		void PushState(JsonState s)
		{
			// A container opened as a property's value replaces the pending ObjectValue instead of
			// nesting under it. EndObject or EndArray then returns straight to the enclosing
			// object.
			if (_currentState == JsonState.ObjectValue)
			{
				_stack.Pop();
			}
			_currentState = s;
			_stack.Push(s);
			_first = true;
			_firstDone = false;
		}
		
		void PopState()
		{
			_stack.Pop();
			_first = false;
			_firstDone = false;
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
		
		void VerifyStateValue() { VerifyState(JsonState.None, JsonState.ObjectValue, JsonState.Array); }
		
		/// <summary>
		/// Inside an array or object this writes a comma before every item but the first: for
		/// [1,2,3], before 2 and 3. In ObjectValue it does nothing, because the property name
		/// already placed the comma.
		/// </summary>
		void CheckStart()
		{
			if (_currentState == JsonState.Array || _currentState == JsonState.Object)
			{
				if (!_first && !_firstDone)
					Write(",");
				_first = false;
				_firstDone = true;
			}
		}
		
		void Value_Begin()
		{
			VerifyStateValue();
			CheckStart();
		}
		void Value_End()
		{
			// A value finished after a property name returns the writer to the enclosing object,
			// ready for the next name.
			if (_currentState == JsonState.ObjectValue)
			{
				PopState();
			}
			// Clears _firstDone so the next item in the same container gets its comma.
			_firstDone = false;
		}
		
		void WriteSB(string str) { _sb.Append(str); }
		void WriteTW(string str) { _tw.Write(str); }
	}
}
