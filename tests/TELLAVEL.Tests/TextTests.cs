/*
 * Checks the string extensions: stripping tags, plural and singular forms, capitals, cutting by
 * words or sentences, closing open tags, splitting at capitals, articles, and delimiters. It also
 * checks replacement by StringPosition, DirectoryUtility.CombinePath, the RegexHelper builders and
 * TemplateParser. Edge cases fix how case is handled, where cuts fall, and which exception each
 * kind of bad input throws.
 */
using System;
using System.Text.RegularExpressions;
using TELLAVEL.DotNetUtils;
using Xunit;

public class TextTests
{
	[Fact]
	public void StringExtensions_DoTheirJobs()
	{
		Assert.Equal("Hi there", "<p class=\"a\">Hi <b>there</b></p>".StripTags());
		Assert.Equal("cities", "city".Pluralize());
		Assert.Equal("city", "cities".Singularize());
		Assert.Equal("Hello world", "hELLO wORLD".Capitalize());
		// The double space does not count toward the limit, and the cut ends at the last whole
		// word that fits in 10 characters, followed by the suffix.
		Assert.Equal("The quick...", "The quick  brown fox".TakeFirstByWords(0, 10, "..."));
		Assert.Equal("Mr. Smith came.", "Mr. Smith came. He left.".TakeFirstBySentences(0, 10));
		Assert.Equal("<b><i>x</i></b>", "<b><i>x</b>".CloseOpenTags());
		Assert.Equal("HTML parser", "HTMLParser".SplitByCaps());
		Assert.Equal("an apple", "apple".PrefixWithIndefArticle());
		Assert.Equal("a pear", "pear".PrefixWithIndefArticle());
		Assert.Equal("a,b,c", "a,,,b,c".StripMultipleDelimiters(','));
		Assert.Equal("ab_c1", "a-b_c!1".RemoveNonAlphaNumericSymbols());
		var m = Regex.Match("a=1;b=2", @"a=(\d);b=(\d)");
		// Match groups convert to StringPosition. Replacements may change length, 1 becoming X and
		// 2 becoming YY, without shifting the position of the later group.
		Assert.Equal("a=X;b=YY", "a=1;b=2".ReplaceCustom(new[] { Tuple.Create((StringPosition)m.Groups[1], "X"), Tuple.Create((StringPosition)m.Groups[2], "YY") }));
		Assert.Equal("2", "a=1;b=2".Substring((StringPosition)m.Groups[2]));
	}

	[Fact]
	public void Pluralize_Singularize_Rules()
	{
		Assert.Equal(new[] { "children", "sheep", "kindness", "indices", "axes", "churches", "DOGS", "CITIES" },
			Array.ConvertAll(new[] { "child", "sheep", "kindness", "index", "axis", "church", "DOG", "CITY" }, s => s.Pluralize()));
		Assert.Equal(new[] { "foot", "movie", "scissors", "church", "dog", "kindness" },
			Array.ConvertAll(new[] { "feet", "movies", "scissors", "churches", "dogs", "kindness" }, s => s.Singularize()));
		// An empty string throws IndexOutOfRangeException instead of giving an empty result.
		Assert.Throws<IndexOutOfRangeException>(() => "".Pluralize());
	}

	[Fact]
	public void TakeFirst_CutRules()
	{
		// below min the overflowing word is cut to fill up to max
		Assert.Equal("Extraordin~", "Extraordinary words".TakeFirstByWords(5, 10, "~"));
		Assert.Equal("a b", "a  b".TakeFirstByWords(0, 10, "~"));
		// With no sentence end inside the limit, the text is cut at exactly max, 5 characters.
		Assert.Equal("abcde", "abcdefghij".TakeFirstBySentences(0, 5));
		Assert.Equal("Hi. There.", "Hi. There.".TakeFirstBySentences(0, 50));
		// With the final true, the markup is kept and the still-open <b> is closed after the
		// suffix.
		Assert.Equal("<b>One.~</b>", "<b>One. Two three.</b>".TakeFirstBySentences(0, 10, "~", true));
		// A min above max throws ArgumentException.
		Assert.Throws<ArgumentException>(() => "x".TakeFirstBySentences(5, 1));
	}

	[Fact]
	public void CloseOpenTags_SplitByCaps_PickNext_Rules()
	{
		Assert.Equal("<div><br/>t</div>", "<div><br/>t".CloseOpenTags());
		Assert.Equal("x</p>", "x</p>".CloseOpenTags());
		// A closing tag matches its opener in any case, and the </i> that gets added is written as
		// the opener was.
		Assert.Equal("<B><i>x</i></b>", "<B><i>x</b>".CloseOpenTags());
		Assert.Equal("item sub-type", "ItemSubType".SplitByCaps());
		// PickNext steps through a..z then 0..9. ab becomes ac and az rolls to a0. 9 wraps to a
		// and carries, so a9 becomes ba. A lone z grows to aa, and empty gives a.
		Assert.Equal(new[] { "a", "ac", "a0", "ba", "aa" }, Array.ConvertAll(new[] { "", "ab", "az", "a9", "z" }, s => s.PickNext()));
		// Positions given out of order throw ArgumentOutOfRangeException.
		Assert.Throws<ArgumentOutOfRangeException>(() => "abcdef".ReplaceCustom(new[] { Tuple.Create(new StringPosition(3, 1), "x"), Tuple.Create(new StringPosition(1, 1), "y") }));
	}

	[Fact]
	public void CombinePath_JoinsPartsWithoutDelimitersBySlash()
	{
		Assert.Equal("a/b", DirectoryUtility.CombinePath("a", "b"));
	}

	[Fact]
	public void RegexHelper_BuildsWorkingPatterns()
	{
		string word = RegexHelper.Group(RegexHelper.OneOrMore(RegexHelper.LetterOrDigit), "w");
		// Builds a pattern: cat or dog as group pet, a dot, a word captured as w, a dot, the same
		// word again, and no digit after it. dog.ab.ab fails on the 1 that follows, so cat.x.x is
		// the match.
		var r = new Regex(RegexHelper.Group(RegexHelper.OR("cat", "dog"), "pet") + RegexHelper.Text(".") + word + RegexHelper.Text(".") + RegexHelper.BackReference("w") + RegexHelper.NegativeLookAhead(RegexHelper.Digit));
		var m = r.Match("dog.ab.ab1 cat.x.x!");
		Assert.Equal("cat.x.x", m.Value);
		Assert.Equal("cat", m.Groups["pet"].Value);
		Assert.Equal("(?<a>(?<b>x))", RegexHelper.Group("x", "a", "b"));
		Assert.Equal("(x)", RegexHelper.Group("x", (string)null));
		Assert.Equal("(?:ab)?", RegexHelper.ZeroOrOne(RegexHelper.Group("ab")));
		Assert.Equal(@"\3", RegexHelper.BackReference(3));
		// Only single-digit back references are accepted, so 10 throws
		// ArgumentOutOfRangeException.
		Assert.Throws<ArgumentOutOfRangeException>(() => RegexHelper.BackReference(10));
	}

	[Fact]
	public void TemplateParser_FillsPlaceholdersFromObjectsAndHandler()
	{
		var tp = new TemplateParser();
		tp.AddObject(new { Name = "Ann", Shop = new { City = "Rome" } }, null);
		tp.AddObject(new { Other = 1 }, "order");
		tp.AddObject(new { Total = 5 }, "order");
		// The handler sees unresolved placeholders with a null Result and fills in ?name, while
		// the unclosed ##tail stays as text. Two objects share the order prefix, and Total is
		// still found.
		tp.ResolvePlaceholder += (s, e) => { if (e.Result == null) e.Result = "?" + e.Placeholder; };
		Assert.Equal("Hi Ann, 5 Rome ?missing ##tail", tp.Parse("Hi ##Name##, ##order.Total## ##Shop.City## ##missing## ##tail"));
	}
}
