/*
 * Browser tests check the repeater pages. They cover rendering on the server and then on the
 * client, paging, sorting and filtering with their state kept in the location hash, item commands
 * sent to the server, editing with validators, and grouped layout under each paging mode. Most
 * steps click or type, then wait for the page text to change and read results back as '|'-joined
 * text. A separate class posts an entry through a Repeater without a browser and checks that
 * nested field values reach a reflection-based entry store and a property-bag one.
 */
using System;
using System.Collections.Generic;
using TELLAVEL.DotNetUtils;
using TELLAVEL.Turbo.Controls;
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

		/// <summary>
		/// Joins the textContent of every match with '|', so asserts compare whole lists in order,
		/// for example 'Apple 1|Banana 2|Cherry 3'. No matches gives ''.
		/// </summary>
		string Text(string css) => (string)_b.Script("return Array.prototype.map.call(document.querySelectorAll(arguments[0]), function(e) { return e.textContent; }).join('|');", css);

		/// <summary>
		/// Clicks, then waits until the first item's text equals expected. On timeout the failure
		/// message shows the selector and the items' current text.
		/// </summary>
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
			// the repeater's value posted by a scenario reaches the server as the client holds it
			_b.Find("#btnVal").Click();
			Assert.True(_b.WaitFor("$('lblOut').textContent == 'posted: first 0, of 7, Apple1 Banana2 Cherry3'"), Text("#lblOut"));
			Assert.Equal("<li><label id=\"pc_0_n\">[Kiwi]</label><input type=\"hidden\" id=\"pc_0_s\" name=\"pc$0$s\" value=\"4\"></li>",
				_b.Script("return document.querySelector('#pc_C li').outerHTML;"));
			// Setting SerializedValue replaces the entries and renders them again from the same
			// template. Kiwi and 4 become Mango and 5 under the same ids and names, and the getter
			// gives the value back as JSON.
			_b.Script("$$('pc').set_SerializedValue({N: 1, F: 0, E: [{N: 'Mango', S: 5}]});");
			Assert.Equal("<li><label id=\"pc_0_n\">[Mango]</label><input type=\"hidden\" id=\"pc_0_s\" name=\"pc$0$s\" value=\"5\"></li>",
				_b.Script("return document.getElementById('pc_C').innerHTML;"));
			Assert.Equal("{\"N\":1,\"F\":0,\"E\":[{\"N\":\"Mango\",\"S\":5}]}", _b.Script("return $$('pc').get_SerializedValue();"));
			Assert.True(_b.SamePage);
		}

		[Fact]
		public void PagerMovesBetweenPagesLoadingTheirEntriesAndAnEmptyListShowsNone()
		{
			// pg=3 opens on a page whose only entry is Grape 7, the seventh item. With Apple 1 on
			// page 1 and Date 4 on page 2, pages hold three entries: 1-3, 4-6 and 7.
			_b.Open(Page + "?pg=3");
			Assert.Equal("Grape 7", Text("#rep_C p"));
			Click("#rep_P_T a.first", "Apple 1");
			Click("#rep_P_T a.next_group", "Grape 7");
			Assert.Equal("...|2|3|...", Text("#rep_P_T a.previous_group, #rep_P_T span a, #rep_P_T a.next_group"));
			Click("#rep_P_T a.previous_group", "Apple 1");
			Click("#rep_P_T span a:nth-child(2)", "Date 4");
			Click("#rep_P_T a.last", "Grape 7");
			Click("#rep_P_T a.previous", "Date 4");
			Click("#rep_P_T a.next", "Grape 7");
			// The page reached is kept in the location hash, and all 7 entries stay loaded on the
			// client, not just the current page.
			Assert.Equal("#pg=3", _b.Script("return location.hash;"));
			Assert.Equal(7, (long)_b.Script("return $$('rep').get_Value().get_Entries().length;"));
			Assert.True(_b.SamePage);
			// With no entries the pager still shows page 1 and the content area is empty, hence
			// '1|'.
			_b.Script("$$('rep').set_SerializedValue({N: 0, F: 0, E: []});");
			Assert.Equal("1|", Text("#rep_P_T span, #rep_C"));
		}

		[Fact]
		public void SortsByItsLinksBothWaysFiltersAndKeepsBothInTheHash()
		{
			_b.Open("Repeaters/Sorting.aspx");
			Assert.Equal("Cherry 6|Apple 5|Banana 6", Text("#rep_C p"));
			// Three entries show at a time. The first click on the name link sorts ascending. The
			// second sorts descending, which brings Date, not shown before, to the top.
			_b.Find("#rep_lnkName").Click();
			Assert.Equal("Apple 5|Banana 6|Cherry 6", Text("#rep_C p"));
			_b.Find("#rep_lnkName").Click();
			Assert.Equal("Date 4|Cherry 6|Banana 6", Text("#rep_C p"));
			_b.Find("#rep_btnNo").Click();
			Assert.Equal("Date 4|Apple 5|Cherry 6", Text("#rep_C p"));
			// Typing 'an' and tabbing out applies the filter, leaving Banana 6. The sort and
			// filter go into the hash, so a refresh shows the same result.
			_b.Find("#txt").SendKeys("an\t");
			Assert.Equal("Banana 6", Text("#rep_C p"));
			Assert.Equal("#p=1&s=n&d=0&f=N%3A10%3Aan", _b.Script("return location.hash;"));
			Assert.True(_b.SamePage);
			_b.Driver.Navigate().Refresh();
			Assert.True(_b.WaitFor("document.querySelector('#rep_C p').textContent == 'Banana 6'"));
		}

		[Fact]
		public void CommandsFromItemsAndCommandColumnsReachTheServerWithTheirItem()
		{
			_b.Open("Repeaters/Commands.aspx");
			// Row 1 is Banana, so the buy command sends Banana's item, which the server writes
			// back as JSON.
			_b.Find("#grd_1_buy").Click();
			Assert.True(_b.WaitFor("$('lbl').textContent == 'Buy {\"N\":\"Banana\",\"R\":false,\"W\":6}'"));
			// Edit turns row 0 into text boxes and a check box filled from its item. Update posts
			// the new values, and afterwards the row shows them in its labels.
			_b.Find("#grd_0_btnEdit").Click();
			Assert.Equal("Apple", _b.Script("return $('grd_0_txtName').value;"));
			_b.Find("#grd_0_txtName").Clear();
			_b.Find("#grd_0_txtName").SendKeys("Apricot");
			_b.Find("#grd_0_chkRipe").Click();
			_b.Find("#grd_0_txtWeight").Clear();
			_b.Find("#grd_0_txtWeight").SendKeys("150");
			_b.Find("#grd_0_btnUpdate").Click();
			Assert.True(_b.WaitFor("$('lbl').textContent == 'Updated Apricot True 150'"));
			Assert.Equal("Apricot|True|150", Text("#grd_0_lblName, #grd_0_lblRipe, #grd_0_lblWeight"));
			// Deleting row 1 leaves Apricot as the only row.
			_b.Find("#grd_1_btnDelete").Click();
			Assert.True(_b.WaitFor("$('lbl').textContent == 'Deleted Banana'"));
			Assert.Equal("Apricot", Text("#grd_C td:first-child"));
			Assert.True(_b.SamePage);
		}

		[Fact]
		public void GridShowsItsColumnsAndOptionsSortsFiltersAndEditsWithItsValidators()
		{
			_b.Open("Repeaters/Grid.aspx");
			// For each cell of the first row, gives the value of its hidden or text input if it
			// has one, otherwise its text. A '-' is added when the cell is hidden.
			const string cells = "return Array.prototype.map.call($('grd_C').rows[0].cells, function(c) { var i = c.querySelector('input[type=hidden], input[type=text]'); " +
				"return (i ? i.value : c.textContent) + (c.style.display == 'none' ? '-' : ''); }).join('|');";
			Assert.Equal("Cherry|False|Ch-||Cancel||Ch", _b.Script(cells));
			// The header row has class head and the footer row class foot. The footer's first cell
			// holds the element grd_grd_FF0.
			Assert.Equal("head:Name|Ripe|Code||||", _b.Script("var r = document.querySelector('thead tr'); return r.className + ':' + Array.prototype.map.call(r.cells, function(c) { return c.textContent; }).join('|');"));
			Assert.Equal("foot:TH,TH,TH,TH,TH,TH,TH,TD:grd_grd_FF0", _b.Script("var r = document.querySelector('tfoot tr'); return r.className + ':' + " +
				"Array.prototype.map.call(r.cells, function(c) { return c.tagName; }) + ':' + r.cells[0].firstChild.id;"));
			_b.Find("#grd_btnHeaderName").Click();
			// The first header click sorts ascending without regard to case, so apple comes before
			// Banana. The second click sorts descending.
			Assert.Equal("apple|Banana|Cherry", Text("#grd_C td:first-child"));
			_b.Find("#grd_btnHeaderName").Click();
			Assert.Equal("Cherry|Banana|apple", Text("#grd_C td:first-child"));
			// The header filter field narrows the rows to Banana. Clearing it and tabbing out
			// brings all rows back before editing starts.
			_b.Find("#grd_grd_HF0").SendKeys("an\t");
			Assert.Equal("Banana", Text("#grd_C td:first-child"));
			_b.Find("#grd_grd_HF0").Clear();
			_b.Find("#grd_grd_HF0").SendKeys("\t");
			_b.Find("#grd_0_btnEdit").Click();
			Assert.Equal("Cherry||Ch-||Cancel||", _b.Script(cells));
			_b.Find("#grd_0_txtName").Clear();
			// Emptying the name makes the required validator tied to grd_0_txtName fail, and the
			// validator becomes visible.
			Assert.Equal("grd_0_txtName:false:visible", _b.Script("var v = $$('grd_0_reqvtxtName'); return v.get_ValidatedControlId() + ':' + " +
				"$('grd_0_txtName').get_Container().Validate() + ':' + getComputedStyle(v.get_Element()).visibility;"));
			_b.Find("#grd_0_btnCancel").Click();
			// Cancel leaves the row exactly as it was before editing.
			Assert.Equal("Cherry|False|Ch-||Cancel||Ch", _b.Script(cells));
		}

		[Fact]
		public void GroupedRepeaterShowsItsGroupsBetweenHeadersAndFootersPagedByEachMode()
		{
			_b.Open("Repeaters/Grouped.aspx");
			// Gives the content area's children in order as text, with each HR written as '/'.
			const string groups = "return Array.prototype.map.call($('rep_C').children, function(e) { return e.tagName == 'HR' ? '/' : e.textContent; }).join('|');";
			// The first page shows two top groups, Fruit and Veg, each with one subgroup and one
			// entry.
			Assert.Equal("Fruit|red|Apple|;|/|Veg|green|Leek|;|/", _b.Script(groups));
			_b.Find("#rep_P_T a.next").Click();
			Assert.Equal("Fruit|green|Pear|;|/|Nut|brown|Almond|;|/", _b.Script(groups));
			// The second group header and the second entry on this page both get index 1, so they
			// are numbered by their position on the page.
			Assert.Equal("rep_G0H_1_k rep_1_n", _b.Script("return $('rep_C').children[5].firstChild.id + ' ' + $('rep_C').children[7].firstChild.id;"));
			// After switching the mode and displaying again, the page holds Veg with both Leek and
			// Kale.
			_b.Script("$$('rep').set_GroupedPaging(GroupedPagingMode.GroupThenPageEntries); $$('rep').Display();");
			Assert.Equal("Veg|green|Leek|Kale|;|/", _b.Script(groups));
			// Paging by top groups puts all of Fruit, with its red and green subgroups, and then
			// Veg on page 0, for two pages in all.
			_b.Script("$$('rep').set_GroupedPaging(GroupedPagingMode.GroupThenPageTopGroups); $$('rep').SetPage(0);");
			Assert.Equal("Fruit|red|Apple|;|green|Pear|;|/|Veg|green|Leek|Kale|;|/", _b.Script(groups));
			Assert.Equal("1|2", Text("#rep_P_T span a"));
		}

		[Fact]
		public void GroupedRepeaterGivesSubGroupsUnderOtherParentsOtherIds()
		{
			_b.Open("Repeaters/Grouped.aspx");
			// Gives the ids inside subgroup headers under the root passed as arguments[0], so the
			// same script serves the fetched copy and the live page.
			const string ids = "return Array.prototype.map.call(arguments[0].querySelectorAll('#rep_C h4 [id]'), function(e) { return e.id; }).join(' ');";
			// the server's rendering (the page fetched again), then the client's
			Assert.Equal("rep_G1H_0_c rep_G1H_1_c", _b.Script("var x = new XMLHttpRequest(); x.open('GET', location.href, false); x.send(); " +
				"var d = document.createElement('div'); d.innerHTML = x.responseText; return (function() { " + ids + " })(d);"));
			// The client's rendering must match the server's: subgroups under different parents
			// get indexes 0 and 1, not 0 twice.
			Assert.Equal("rep_G1H_0_c rep_G1H_1_c", _b.Script(ids, _b.Find("body")));
		}

		[Fact]
		public void FiltersCompareTextsWithoutCaseAndNumbersAsNumbersAndUrlsKeepTheirOtherParameters()
		{
			_b.Open(Page);
			// Each row gives a filter code, a field and a value, checked against one entry. Text
			// compares without case and B compares as the number 12, and the results must read
			// exactly as listed.
			Assert.Equal("true,true,false,true,false,true,false,true", _b.Script("var e = {A: 'Kiwi', B: 12}; return [" +
				"[0, 'A', 'kiwi'], [11, 'A', 'KI'], [12, 'A', 'ki'], [12, 'A', 'wi'], [20, 'B', '12'], [21, 'B', '12'], [22, 'B', 'x'], [23, 'B', '12.5']" +
				"].map(function(f) { return new RepeaterFilter(f[1], f[0], f[2]).Matches(e); }).join();"));
			// EnsureParameter replaces p where it stands, keeping x and the hash, or appends p
			// when it is missing. _GetParam reads p from a hash string and decodes %20.
			// String.Format writes {{ as a single brace.
			Assert.Equal("/a?x=1&p=2#h|/a?p=2|p 1|1 {0} 2{", _b.Script("return [UrlHelper.EnsureParameter('/a?x=1&p=7#h', 'p', 2), " +
				"UrlHelper.EnsureParameter('/a', 'p', 2), location._GetParam('#x=2&p=p%201', 'p'), String.Format('{0} {{0}} {1}{{', 1, 2)].join('|');"));
		}
	}

	public class RepeaterEntriesTests
	{
		public class Boss { public string Name { get; set; } }
		public class Person { public Boss Boss { get; set; } = new Boss(); public string Name { get; set; } }
		/// <summary>
		/// A dictionary that serves as an entry through IPropertiesContainer, so the posted fields
		/// are read and written by key instead of through typed properties.
		/// </summary>
		class Bag : Dictionary<string, object>, IPropertiesContainer
		{
			public object GetValue(string name) { return this[name]; }
			public void SetValue(string name, object value) { this[name] = value; }
		}

		/// <summary>What the ItemUpdated handler sees of the posted entry, read through the fields Boss.Name and Name.</summary>
		static string Updated(IRepeaterEntries entries, Func<object> create, Func<object, string> show)
		{
			// Boss maps to B with a child Name mapped to N, and the top-level Name maps to N. The
			// posted {B:{N:"Bob"},N:"Ann"} therefore fills both the nested name and the top-level
			// name.
			var rep = new Repeater();
			rep.Value.Entries = entries;
			var boss = new PropertyPair("Boss", "B");
			boss.Children.Add(new PropertyPair("Name", "N"));
			rep.Fields.Add(boss);
			rep.Fields.Add(new PropertyPair("Name", "N"));
			// CreateEntry supplies the object that takes the posted values. Both factories give an
			// entry whose Boss is already set, so the nested field has an object to write into.
			rep.CreateEntry += (s, a) => a.Entry = create();
			string shown = null;
			rep.ItemUpdated.Server += (s, a) => shown = show(a.Entry);
			// shown is read right after this call, so the ItemUpdated server handler must have run
			// within RaiseEvent.
			rep.RaiseEvent("ItemUpdated", "{B:{N:\"Bob\"},N:\"Ann\"}");
			return shown;
		}

		[Fact]
		public void AnEntryIsReadOnPastANestedObject()
		{
			Assert.Equal("Ann/Bob", Updated(new ReflectionRepeaterEntries(), () => new Person(), e => ((Person)e).Name + "/" + ((Person)e).Boss.Name));
			// The outer Bag is created with a Boss bag already inside, just as Person starts with
			// a Boss object.
			Assert.Equal("Ann/Bob", Updated(new PCRepeaterEntries(), () => new Bag { { "Boss", new Bag() } }, e => ((Bag)e)["Name"] + "/" + ((Bag)((Bag)e)["Boss"])["Name"]));
		}
	}
}
