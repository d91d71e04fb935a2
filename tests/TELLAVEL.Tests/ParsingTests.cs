/*
 * Checks the Ex parsers, which give a value or null instead of throwing, and their TryParse forms,
 * which only report success. It also checks the GetNext and GetPrevious date extensions.
 */
using System;
using TELLAVEL.DotNetUtils;
using Xunit;

public class ParsingTests
{
	[Fact]
	public void ExParsers_GiveValueOrNull()
	{
		Assert.Equal(12, IntEx.Parse(" 12"));
		// One past int.MaxValue gives null from IntEx, while LongEx accepts the same text.
		Assert.Null(IntEx.Parse("2147483648"));
		Assert.False(IntEx.TryParse("x"));
		Assert.Equal(2147483648L, LongEx.Parse("2147483648"));
		Assert.False(LongEx.TryParse(null));
		// The expected strings come from ToString, so the checks hold whatever decimal separator
		// the current culture uses.
		Assert.Equal(1.5m, DecimalEx.Parse(1.5m.ToString()));
		Assert.Null(DecimalEx.Parse("1.5.5"));
		Assert.Equal(0.25, DoubleEx.Parse(0.25.ToString()));
		Assert.Null(DoubleEx.Parse("abc"));
		var g = Guid.NewGuid();
		Assert.Equal(g, GuidEx.Parse(g.ToString("B")));
		Assert.Null(GuidEx.Parse("nope"));
		Assert.False(GuidEx.TryParse(null));
		Assert.True(GuidEx.TryParse(g.ToString("N")));
		Assert.Equal(new DateTime(2020, 1, 31), DateTimeEx.Parse("2020-01-31"));
		Assert.Null(DateTimeEx.Parse("not a date"));
		Assert.True(DateTimeEx.TryParse("2020-01-31 10:00"));
	}

	[Fact]
	public void DateTime_GetNextAndPrevious()
	{
		var wed = new DateTime(2024, 5, 15, 18, 30, 0);
		Assert.Equal(new DateTime(2024, 5, 20), wed.GetNext(DayOfWeek.Monday));
		// When the target weekday is the start day, the start date itself comes back with its time
		// of day dropped.
		Assert.Equal(new DateTime(2024, 5, 15), wed.GetNext(DayOfWeek.Wednesday));
		Assert.Equal(new DateTime(2024, 5, 13), wed.GetPrevious(DayOfWeek.Monday));
		Assert.Equal(new DateTime(2024, 5, 9), wed.GetPrevious(DayOfWeek.Thursday));
		Assert.Equal(new DateTime(2024, 5, 15), wed.GetPrevious(DayOfWeek.Wednesday));
	}
}
