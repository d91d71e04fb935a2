using Xunit;

namespace TELLAVEL.Tests
{
	/// <summary>
	/// Repeater, Grid and GroupedRepeater in headless Chromium against the host (pages in
	/// Site/Repeaters): one test a job, and the rules they rest on.
	/// </summary>
	[Collection("Browser")]
	public class RepeaterTests
	{
		const string Page = "Repeaters/Repeater.aspx";
		readonly BrowserFixture _b;

		public RepeaterTests(BrowserFixture b) { _b = b; }

		string Text(string css) => (string)_b.Script("return Array.prototype.map.call(document.querySelectorAll(arguments[0]), function(e) { return e.textContent; }).join('|');", css);

		void Click(string css, string expected, string items = "#rep_C p")
		{
			_b.Find(css).Click();
			Assert.True(_b.WaitFor("document.querySelector('" + items + "').textContent == '" + expected + "'"), css + ": " + Text(items));
		}

		[Fact]
		public void ShowsServerRenderedEntriesThenTheClientsFromTheSameTemplates()
		{
			_b.Open(Page);
			Assert.Equal("Apple 1|Banana 2|Cherry 3", Text("#rep_C p"));
			Assert.Equal("<li><label id=\"pc_0_n\">[Kiwi]</label><input type=\"hidden\" id=\"pc_0_s\" name=\"pc$0$s\" value=\"4\"></li>",
				_b.Script("return document.querySelector('#pc_C li').outerHTML;"));
			_b.Script("$$('pc').set_SerializedValue({N: 1, F: 0, E: [{N: 'Mango', S: 5}]});");
			Assert.Equal("<li><label id=\"pc_0_n\">[Mango]</label><input type=\"hidden\" id=\"pc_0_s\" name=\"pc$0$s\" value=\"5\"></li>",
				_b.Script("return document.getElementById('pc_C').innerHTML;"));
			Assert.Equal("{\"N\":1,\"F\":0,\"E\":[{\"N\":\"Mango\",\"S\":5}]}", _b.Script("return $$('pc').get_SerializedValue();"));
		}

		[Fact]
		public void PagerMovesBetweenPagesLoadingTheirEntriesAndAnEmptyListShowsNone()
		{
			_b.Open(Page);
			Click("#rep_P_T a.next", "Date 4");
			Click("#rep_P_T a.last", "Grape 7");
			Click("#rep_P_T a.previous", "Date 4");
			Click("#rep_P_T a.first", "Apple 1");
			Click("#rep_P_T a.next_group", "Grape 7");
			Assert.Equal("...|2|3|...", Text("#rep_P_T a.previous_group, #rep_P_T span a, #rep_P_T a.next_group"));
			Click("#rep_P_T a.previous_group", "Apple 1");
			Click("#rep_P_T span a:nth-child(2)", "Date 4");
			Assert.Equal(7, (long)_b.Script("return $$('rep').get_Value().get_Entries().length;"));
			Assert.True(_b.SamePage);
			_b.Script("$$('rep').set_SerializedValue({N: 0, F: 0, E: []});");
			Assert.Equal("1|", Text("#rep_P_T span, #rep_C"));
		}
	}
}
