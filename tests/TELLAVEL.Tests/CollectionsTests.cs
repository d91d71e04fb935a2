/*
 * Unit tests for the TELLAVEL.DotNetUtils helpers: joined strings, subsequence search, Eval and
 * Store over dotted property paths, PropertiesAccessor and InclusionMode. The aliases E and GE
 * name the extension classes of the same name in TELLAVEL.DotNetUtils and
 * System.Collections.Generic, so the same case is checked against both.
 */
using System;
using System.Collections.Generic;
using TELLAVEL.DotNetUtils;
using Xunit;
using E = TELLAVEL.DotNetUtils._IEnumerable_T_Extensions;
using GE = System.Collections.Generic._IEnumerable_T_Extensions;

public class CollectionsTests
{
	class Person { public string Name { get; set; } public Person Boss { get; set; } public int? Age { get; set; } }
	/// <summary>
	/// Lookups through the Dictionary indexer, so GetValue throws KeyNotFoundException for an
	/// unknown name, while SetValue adds or replaces.
	/// </summary>
	class Bag : Dictionary<string, object>, IPropertiesContainer
	{
		public object GetValue(string name) { return this[name]; }
		public void SetValue(string name, object value) { this[name] = value; }
	}

	[Fact]
	public void GetJoinedString_SkipsEmptiesAndFormats()
	{
		var l = new[] { "a", "", "b" };
		// With false the empty string is skipped; with true it stays, which gives "a, , b".
		Assert.Equal("a, b", l.GetJoinedString(", ", false, s => s));
		Assert.Equal("a, , b", l.GetJoinedString(", ", true, s => s));
		// Each item fills the format through the two selectors: 1 gives 1=1 and 2 gives 2=4.
		Assert.Equal("1=1;2=4", new[] { 1, 2 }.GetJoinedString(";", false, "{0}={1}", i => i, i => i * i));
		Assert.Equal("a|b", GE.GetJoinedStrings(l, "|", false, s => s));
		Assert.Equal("", new string[0].GetJoinedString(",", true, s => s));
	}

	[Fact]
	public void IndexOf_And_IndexOfPartial()
	{
		int[] a = { 1, 1, 2, 3 };
		// Index 0 starts 1,1, not 1,2, so the first match is at 1.
		Assert.Equal(1, E.IndexOf(a, new[] { 1, 2 }));
		Assert.Equal(1, GE.IndexOf(a, new[] { 1, 2 }));
		Assert.Equal(-1, E.IndexOf(a, new[] { 3, 1 }));
		int[] b = { 1, 2, 1, 2, 3, 1, 2 };
		// The range from 0 with length 5 covers 1,2,1,2,3; the full match 1,2,3 begins at 2.
		Assert.Equal(2, E.IndexOfPartial(b, 0, 5, new[] { 1, 2, 3 }));
		// a match still open at the end of the range gives where it began
		Assert.Equal(5, E.IndexOfPartial(b, 4, 3, new[] { 1, 2, 3 }));
		Assert.Equal(5, GE.IndexOfPartial(b, 4, 3, new[] { 1, 2, 3 }));
		// The range covers only 1,2, so 3 is not found.
		Assert.Equal(-1, E.IndexOfPartial(b, 0, 2, new[] { 3 }));
	}

	[Fact]
	public void IndexOf_FindsAMatchBegunInsideAFailedOne()
	{
		// The attempt at 0 fails at its fourth element (2 against 3); the real match begins at 2,
		// inside that attempt, so the search must not skip past it.
		Assert.Equal(2, GE.IndexOf(new[] { 1, 2, 1, 2, 1, 3 }, new[] { 1, 2, 1, 3 }));
		Assert.Equal(1, E.IndexOf(new[] { 1, 1, 1, 2 }, new[] { 1, 1, 2 }));
	}

	[Fact]
	public void EvalStore_PropertyPaths()
	{
		var p = new Person { Name = "a", Boss = new Person { Name = "b" } };
		Assert.Equal("b", p.Eval("Boss.Name"));
		// A null in the middle of the path gives null instead of throwing.
		Assert.Null(p.Eval("Boss.Boss.Name"));
		p.Store("Boss.Name", "c");
		Assert.Equal("c", p.Boss.Name);
		// The long 40 is converted into the int? property; a non-numeric string throws
		// FormatException.
		p.Store("Age", 40L);
		Assert.Equal(40, p.Age);
		p.Store("Boss.Age", null);
		Assert.Null(p.Boss.Age);
		Assert.Throws<FormatException>(() => p.Store("Age", "forty"));
		Assert.Throws<ArgumentException>(() => p.Eval("Nope"));
		Assert.Throws<ArgumentException>(() => p.Store("Boss.Nope", 1));
		var bag = new Bag { { "P", p } };
		// The first step, P, goes through the bag's GetValue; the rest goes through Person's
		// properties.
		Assert.Equal("c", bag.Eval("P.Boss.Name"));
		bag.Store("P.Name", "z");
		bag.Store("k", 1);
		Assert.Equal("z", p.Name);
		Assert.Equal(1, bag["k"]);
	}

	[Fact]
	public void PropertiesAccessor_FollowsDottedPathOnGetOnly()
	{
		var bag = new Bag { { "in", new Bag { { "k", 7 } } }, { "p", new Person() } };
		var acc = new PropertiesAccessor<Bag>();
		Assert.Equal(7, acc.GetValue(bag, "in.k"));
		// SetValue takes "in.k" as one key, so the bag gets a new entry "in.k" and the nested
		// value stays 7.
		acc.SetValue(bag, "in.k", 8);
		Assert.Equal(8, bag["in.k"]);
		Assert.Throws<InvalidCastException>(() => acc.GetValue(bag, "p.Name"));
	}

	[Fact]
	public void InclusionMode_IsIncludedAndGetActive()
	{
		var list = new[] { "b" };
		Assert.True(InclusionMode.OnlyIncluded.IsIncluded(list, "b"));
		Assert.False(InclusionMode.OnlyIncluded.IsIncluded(list, "c"));
		// AllExceptExcluded inverts the membership, and a null list excludes nothing.
		Assert.False(InclusionMode.AllExceptExcluded.IsIncluded(list, "b"));
		Assert.True(InclusionMode.AllExceptExcluded.IsIncluded(null, "b"));
		Assert.Equal(new[] { "a", "c" }, InclusionMode.AllExceptExcluded.GetActive(list, new[] { "a", "b", "c" }));
		// OnlyIncluded returns its own list whatever candidates are given, while All gives
		// nothing.
		Assert.Equal(list, InclusionMode.OnlyIncluded.GetActive(list, new[] { "a" }));
		Assert.Empty(InclusionMode.All.GetActive(list, new[] { "a" }));
	}
}
