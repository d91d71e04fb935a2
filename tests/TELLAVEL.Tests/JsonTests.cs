/*
 * Tests JsonWriter and JsonReader together. The writer's expected output is also the reader's
 * input, so the format is pinned from both sides. Reader tests pull tokens with Read and collect
 * TokenType and Value. Malformed text must throw JsonException, while out-of-place writer calls
 * and a mismatched close throw InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TELLAVEL.JSON;
using Xunit;

public class JsonTests
{
	/// <summary>
	/// Names are written bare unless they need quotes. The date uses a zero-based month, so January
	/// 31 becomes "new Date(2020, 0, 31, ...)".
	/// </summary>
	const string Written = "{a:1,\"b c\":\"x\\\"y\",arr:[true,null,-5],d:new Date(2020, 0, 31, 13, 5, 6, 7),s:'it\\'s'}";

	[Fact]
	public void Writer_WritesValuesObjectsArraysQuotesAndDates()
	{
		var sw = new StringWriter();
		var jw = new JsonWriter(sw);
		jw.StartObject();
		jw.PropertyName("a"); jw.Value(1);
		jw.PropertyName("b c"); jw.Value("x\"y");
		jw.PropertyName("arr"); jw.StartArray(); jw.Value(true); jw.Value((object)null); jw.Value(-5); jw.EndArray();
		jw.PropertyName("d"); jw.Value(new DateTime(2020, 1, 31, 13, 5, 6, 7));
		// With single quotes as delimiter, the apostrophe is escaped instead of the double quote.
		jw.PropertyName("s"); jw.Value("it's", false, StringQuoteType.Single);
		jw.EndObject();
		Assert.Equal(Written, sw.ToString());
		// Closing the outermost object returns the writer to None.
		Assert.Equal(JsonState.None, jw.CurrentState);
	}

	[Fact]
	public void Writer_ExternalStringsGoToSideTable()
	{
		var sw = new StringWriter();
		var jw = new JsonWriter(sw);
		// A true second argument writes __JE[n] in place of the string and keeps the text in
		// ExternalStrings at index n.
		jw.StartArray(); jw.Value("<b>", true); jw.Value("x", true); jw.EndArray();
		Assert.Equal("[__JE[0],__JE[1]]", sw.ToString());
		Assert.Equal(new[] { "<b>", "x" }, jw.ExternalStrings);
	}

	[Fact]
	public void Writer_OutOfPlaceCallThrows()
	{
		var jw = new JsonWriter(new StringWriter());
		Assert.Throws<InvalidOperationException>(() => jw.PropertyName("a"));
		jw.StartObject();
		Assert.Throws<InvalidOperationException>(() => jw.Value(1));
		Assert.Throws<InvalidOperationException>(() => jw.EndArray());
		// A double passed as object is rejected with ArgumentException.
		Assert.Throws<ArgumentException>(() => new JsonWriter(new StringWriter()).Value((object)1.5));
	}

	static List<object> Tokens(string json)
	{
		var jr = new JsonReader(new StringReader(json));
		var res = new List<object>();
		// Reading goes on until depth falls back to zero, so one top-level value is consumed. A
		// value is recorded after its token only when it is not null.
		do { jr.Read(); res.Add(jr.TokenType); if (jr.Value != null) res.Add(jr.Value); } while (jr.Depth > 0);
		return res;
	}

	[Fact]
	public void Reader_ReadsBackWhatWriterWrites()
	{
		// Integers come back as long, hence 1L and -5L. The appended float is checked separately
		// below.
		var t = Tokens(Written.TrimEnd('}') + ",f:-1.05}");
		Assert.Equal(new object[] { JsonToken.StartObject, JsonToken.PropertyName, "a", JsonToken.Integer, 1L,
			JsonToken.PropertyName, "b c", JsonToken.String, "x\"y", JsonToken.PropertyName, "arr", JsonToken.StartArray,
			JsonToken.Boolean, true, JsonToken.Null, JsonToken.Integer, -5L, JsonToken.EndArray,
			JsonToken.PropertyName, "d", JsonToken.DateTime, new DateTime(2020, 1, 31, 13, 5, 6, 7),
			JsonToken.PropertyName, "s", JsonToken.String, "it's", JsonToken.PropertyName, "f", JsonToken.Float },
			t.GetRange(0, 29));
		// Floats are compared to 12 decimal places rather than exactly.
		Assert.Equal(-1.05, (double)t[29], 12);
		Assert.Equal(JsonToken.EndObject, t[30]);
	}

	[Fact]
	public void Reader_ReadsSlashAndUnicodeEscapes()
	{
		Assert.Equal(new object[] { JsonToken.StartArray, JsonToken.String, "a/b\tc", JsonToken.EndArray }, Tokens("[\"a\\/b\\u0009c\"]"));
	}

	[Fact]
	public void Reader_ReadsExponents()
	{
		var t = Tokens("[1.5e3,2E-2]");
		Assert.Equal(new object[] { JsonToken.StartArray, JsonToken.Float }, t.GetRange(0, 2));
		Assert.Equal(1500.0, (double)t[2], 12);
		Assert.Equal(0.02, (double)t[4], 12);
	}

	[Fact]
	public void Reader_EndsOnNoneAndRejectsAnUnknownCharacter()
	{
		var jr = new JsonReader(new StringReader("[1]"));
		// The four reads give StartArray, Integer, EndArray, then None once the input runs out.
		for (var i = 0; i < 4; i++) jr.Read();
		Assert.Equal(JsonToken.None, jr.TokenType);
		jr = new JsonReader(new StringReader("[1;2]"));
		jr.Read(); jr.Read(); jr.Read();
		// The unknown ';' throws when TokenType is read, not from Read.
		Assert.Throws<JsonException>(() => jr.TokenType);
	}

	[Theory]
	[InlineData("\"abc")]             // unterminated string
	[InlineData("\"a\\qb\"")]         // bad escape
	[InlineData("'a\\\"b'")]          // escaped quote that is not the delimiter
	[InlineData("[,1]")]              // comma before any item
	[InlineData("[1,,2]")]            // two commas
	[InlineData("[--1]")]             // two minus signs
	[InlineData("{a 1}")]             // name without colon
	[InlineData("[new Data(1)]")]     // new without Date
	[InlineData("[new Date(2020,)]")] // missing digit
	public void Reader_MalformedTextThrowsJsonException(string json)
	{
		Assert.Throws<JsonException>(() => Tokens(json));
	}

	[Fact]
	public void Reader_MismatchedCloseAndWrongExpectedToken()
	{
		// A closer of the wrong kind throws InvalidOperationException, not JsonException.
		Assert.Throws<InvalidOperationException>(() => Tokens("[1}"));
		var jr = new JsonReader(new StringReader("[1]"));
		// Read with an expected token throws when the next token is of another kind.
		Assert.Throws<JsonException>(() => jr.Read(JsonToken.StartObject));
	}
}
