/*
 * Browser tests drive the validator pages through a BrowserFixture shared by the "Browser"
 * collection, using small helpers to type, click, check a validator's visibility and read counters
 * the page keeps. Each scenario checks both that the client blocks invalid input (no post counted)
 * and that valid input reaches the server, which shows up as a label change. CompareCases is one
 * table checked two ways: ServerRule evaluates each row with the server CompareValidator under the
 * invariant culture, and a script evaluates it with the browser's validator; both must reproduce
 * the table exactly, including the expected result field.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Web.UI;
using TELLAVEL.Turbo;
using TELLAVEL.Turbo.Controls;
using Xunit;

namespace TELLAVEL.Tests
{
	/// <summary>
	/// The validators (Site/Validators/*.aspx) in headless Chromium against the host, and the
	/// CompareValidator's rules on the server and in the browser.
	/// </summary>
	[Collection("Browser")]
	public class ValidatorTests
	{
		/// <summary>
		/// One fixture instance is injected and shared by every test in the collection.
		/// </summary>
		readonly BrowserFixture _b;

		public ValidatorTests(BrowserFixture b) { _b = b; }

		void Type(string id, string text)
		{
			// Clear runs before SendKeys so the new text replaces the old rather than being
			// appended.
			var e = _b.Find("#" + id);
			e.Clear();
			e.SendKeys(text);
		}

		/// <summary>
		/// Buttons are found by their name attribute, not their id.
		/// </summary>
		void Click(string name) => _b.Find("[name=" + name + "]").Click();

		/// <summary>
		/// Only the element's inline style is read, so a validator hidden or shown by a stylesheet
		/// is not detected.
		/// </summary>
		bool Shown(string id) => (bool)_b.Script("var s = document.getElementById(arguments[0]).style; return s.visibility != 'hidden' && s.display != 'none';", id);

		// the scenarios' Posted client event counts the posts that were sent
		long Posts => (long)_b.Script("return window.posts || 0;");

		/// <summary>
		/// The text is placed inside single quotes in the script unescaped, so it must not contain
		/// a single quote.
		/// </summary>
		bool LabelBecomes(string text) => _b.WaitFor("document.getElementById('lbl').innerHTML == '" + text + "'");

		// AllSettings: combined scripts with optimized styles (and every other pages setting)
		[Theory]
		[InlineData("Validators")]
		[InlineData("AllSettings")]
		public void RequiredBlocksABlankPostAndShowsItsMessage(string folder)
		{
			_b.Open(folder + "/Required.aspx");
			// Whitespace-only input counts as blank, so the client stops the post and no post is
			// counted.
			Type("txt", "  ");
			Click("btn");
			Assert.True(Shown("rv"));
			Assert.Equal(0, Posts);
			Type("txt", "abc");
			Click("btn");
			Assert.True(LabelBecomes("Posted abc"));
			Assert.False(Shown("rv"));
			Assert.True(_b.SamePage);
		}

		[Fact]
		public void CompareChecksAnotherControlsValueAndAValueOfItsType()
		{
			_b.Open("Validators/Compare.aspx");
			Type("pw", "a");
			Type("pw2", "b");
			Type("age", "abc");
			Click("btn");
			// A mismatched confirmation and a non-numeric age both show their messages.
			Assert.True(Shown("cvMatch") && Shown("cvAge"));
			Type("pw2", "a");
			Type("age", "17");
			Click("btn");
			// The passwords now match, but age 17 is still rejected; 18 passes below, so the
			// page's age bound lies between them.
			Assert.True(!Shown("cvMatch") && Shown("cvAge"));
			Assert.Equal(0, Posts);
			Type("age", "18");
			Click("btn");
			Assert.True(LabelBecomes("Posted 18"));
			Assert.False(Shown("cvAge"));
		}

		[Fact]
		public void RegexPatternDecides()
		{
			_b.Open("Validators/Regex.aspx");
			// A letter in the input fails the pattern; "123" passes it.
			Type("txt", "12a");
			Click("btn");
			Assert.True(Shown("rx"));
			Assert.Equal(0, Posts);
			Type("txt", "123");
			Click("btn");
			Assert.True(LabelBecomes("Posted 123"));
			Assert.False(Shown("rx"));
		}

		[Fact]
		public void ScenarioValidatesOnlyItsGroupsAndOneWithoutValidationPostsUnchecked()
		{
			_b.Open("Validators/Groups.aspx");
			// With every field empty, clicking btnA shows only group A's message.
			Click("btnA");
			Assert.True(Shown("rvA"));
			Assert.False(Shown("rvB"));
			// group b's empty field stops neither the client nor the server
			Type("txtA", "x");
			Click("btnA");
			Assert.True(LabelBecomes("A x"));
			Type("txtA", "");
			// btnOff posts without validation, so the handler runs although txtA is blank.
			Click("btnOff");
			Assert.True(LabelBecomes("Off"));
		}

		[Fact]
		public void ServerAnswersEachValidatorsStateAndSkipsTheHandlerWhileInvalid()
		{
			_b.Open("Validators/Server.aspx");
			// without the client's check, only the server validates
			_b.Script("TELLAVEL.Turbo.Validate = null;");
			Type("txt", " ");
			Type("txt2", "y");
			Click("btn");
			// The server's answer clears rv's inline visibility, making its message visible.
			Assert.True(_b.WaitFor("document.getElementById('rv').style.visibility == ''"));
			// The response carries one entry per validator, with its id (I) and validity (V), in
			// the order rv, rv2.
			Assert.Equal("[{\"I\":\"rv\",\"V\":false},{\"I\":\"rv2\",\"V\":true}]", _b.Script("return JSON.stringify(TELLAVEL.Turbo.GetScenario('ps').get_Response().V);"));
			Type("txt", "x");
			Click("btn");
			// the handler counts its runs: the invalid post did not run it
			Assert.True(LabelBecomes("Runs 1"));
		}

		// operator (! = Negated) | type | value | comparison value 1 | comparison value 2 | T valid, F invalid, X throws
		static readonly string[] CompareCases = {
			"EqualText|String|abc|abc||T", "EqualText|Integer|01|1||F", "!EqualText|String|abc|abd||T",
			"Equal|Integer| 01 |1||T", "Equal|String|01|1||F", "Equal|Double|1,000.50|1000.5||T", "Equal|Date|2024-1-5|01/05/2024||T",
			"Equal|Currency|$1,000|1000.00||T", "!Equal|Integer|2|1||T", "Equal|Integer|1.5|1||F", "!Equal|Integer|x|1||F",
			"Equal|Date|2024-02-30|2024-02-30||F", "Equal|Integer||1||T",
			"GreaterThan|Integer|10|9||T", "GreaterThan|String|10|9||F", "GreaterThan|String|apple|Banana||F", "GreaterThan|Double|1e3|999.5||T",
			"!GreaterThan|Integer|5|5||F", "!GreaterThan|Integer|4|5||T", "GreaterThan|Integer|5|||F",
			"GreaterThanEqual|Currency|5|$5.00||T", "!GreaterThanEqual|Integer|5|5||T",
			"Between|Integer|5|1|10|T", "Between|Integer|1|1|10|F", "!Between|Integer|1|1|10|F", "!Between|Integer|0|1|10|T",
			"Between|Date|2024-06-01|2024-01-01|2024-12-31|T",
			"BetweenOrEqual|Integer|1|1|10|T", "BetweenOrEqual|Integer|11|1|10|F", "!BetweenOrEqual|Integer|10|1|10|T", "!BetweenOrEqual|Integer|5|1|10|F",
			"Contains|String|Hello World|WORLD||T", "!Contains|String|Hello World|WORLD||F", "IsContained|String|LO W|Hello World||T", "Contains|Integer|12|1||X",
			"DataTypeCheck|Integer|12|||T", "DataTypeCheck|Integer|x|||F", "!DataTypeCheck|Integer|x|||T", "DataTypeCheck|Double|12,|||T",
			"DataTypeCheck|Currency|$1,234.50|||T", "DataTypeCheck|Date|31/01/2024|||F", "DataTypeCheck|Object|x|||F",
		};

		/// <summary>
		/// Splits a case, builds a page with the TextBox and the validator, validates it, and
		/// returns the first five fields plus the result. It equals the input row only when the
		/// result matches. Example "!Equal|Integer|2|1||T": op is Equal, Negated is true, 2 is not
		/// equal to 1, so the negated rule is valid and the result is "T".
		/// </summary>
		static string ServerRule(string c)
		{
			var f = c.Split('|');
			// Negated is true exactly when TrimStart removed a leading "!".
			var op = f[0].TrimStart('!');
			var page = new Page();
			var cv = new CompareValidator {
				ID = "cv", ValidatedControlId = "txt", Negated = op != f[0], ComparisonValue1 = f[3], ComparisonValue2 = f[4],
				Operator = (ValidationCompareOperator)Enum.Parse(typeof(ValidationCompareOperator), op),
				Type = (ValidationDataType)Enum.Parse(typeof(ValidationDataType), f[1])
			};
			page.Controls.Add(new TextBox { ID = "txt", Value = f[2] });
			page.Controls.Add(cv);
			string result;
			// Only InvalidOperationException maps to X (for example, Contains on an Integer); any
			// other exception fails the test.
			try { cv.Validate(); result = cv.IsValid ? "T" : "F"; }
			catch (InvalidOperationException) { result = "X"; }
			return string.Join("|", f.Take(5)) + "|" + result;
		}

		[Fact]
		public void CompareRulesGiveTheSameOnTheServerAndInTheBrowser()
		{
			var culture = Thread.CurrentThread.CurrentCulture;
			// Invariant culture fixes how rows such as "1,000.50" and "01/05/2024" parse on any
			// machine; the thread's culture is restored in finally.
			Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
			try { Assert.Equal(CompareCases, CompareCases.Select(ServerRule)); }
			finally { Thread.CurrentThread.CurrentCulture = culture; }

			_b.Open("Validators/Rules.aspx");
			// The table goes in as one newline-joined string in arguments[0], and the script
			// repeats ServerRule's steps on the page's validator. Unlike the server, it maps any
			// thrown error to X.
			var client = (System.Collections.IEnumerable)_b.Script(@"
				var cv = $$('cv');
				return arguments[0].split('\n').map(function(c) {
					var f = c.split('|'), op = f[0].replace('!', ''), result;
					cv.set_Operator($CompareValidator.Operator[op]); cv.set_Negated(op != f[0]); cv.set_Type(DataType[f[1]]);
					document.getElementById('txt').value = f[2]; cv.set_ComparisonValue1(f[3]); cv.set_ComparisonValue2(f[4]);
					try { result = cv.Validate() ? 'T' : 'F'; } catch(e) { result = 'X'; }
					return f.slice(0, 5).join('|') + '|' + result;
				});", string.Join("\n", CompareCases));
			// The script returns a collection of objects, so each one is cast to a string before
			// comparing it with the table.
			Assert.Equal(CompareCases, client.Cast<string>());
		}
	}
}
