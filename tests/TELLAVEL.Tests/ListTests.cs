using OpenQA.Selenium;
using TELLAVEL.Turbo.Controls;
using Xunit;

namespace TELLAVEL.Tests
{
	/// <summary>
	/// The list controls in headless Chromium against the host (Site/Lists): DropDownList, ListBox,
	/// CheckBoxList and ComboBox post their values, raise their events and show what the server changed.
	/// </summary>
	[Collection("Browser")]
	public class ListTests
	{
		readonly BrowserFixture _b;

		public ListTests(BrowserFixture b) { _b = b; }

		string Js(string expression) => (string)_b.Script("return String(" + expression + ");");

		string Options(string id) => Js("Array.prototype.map.call($('" + id + "').options, function(o) { return (o.parentNode.label || '') + ':' + o.value + '=' + o.text; }).join(' ')");

		[Fact]
		public void DropDownListAndListBoxPostTheirValuesAndShowItemsChangedOnTheServer()
		{
			_b.Open("Lists/Lists.aspx");
			// items and groups from markup; DataBind's first items, categories with their first items, plain items
			Assert.Equal(":a=A G:g1=G1", Options("ddl"));
			Assert.Equal(":=(none) Odd:=-- Odd:1=One Odd:3=Three :2=Two", Options("ddlData"));
			Assert.Equal("true,4", Js("[$('lb').multiple, $('lb').size]"));
			_b.Find("#lb option[value=a]").Click();
			_b.Find("#lb option[value=c]").Click();
			_b.Find("#ddl option[value=g1]").Click();
			Assert.True(_b.WaitFor("$('lbl').innerHTML == 'g1|a,c'"));
			// the server added D and set "b;d" and 3; ddlData's items came back, the empty value kept
			Assert.Equal(":a=A :b=B :c=C :d=D", Options("lb"));
			Assert.Equal("b,d,3,", Js("[$$('lb').get_SerializedValue(), $$('ddlData').get_SerializedValue(), $('ddlData').options[0].value]"));
			Assert.True(_b.SamePage);
		}

		[Fact]
		public void CheckBoxListPostsItsCheckedValuesAndTheyComeBack()
		{
			// the second time the page knows that scripts run: the server renders the inputs, not the script
			_b.Open("Lists/CheckBoxList.aspx");
			_b.Open("Lists/CheckBoxList.aspx");
			_b.Find("#cbl input[value=x]").Click();
			// the server added an item named after the posted value and checked it; vertical: a line break after each
			Assert.True(_b.WaitFor("$('cbl').getElementsByTagName('label').length == 3"));
			Assert.Equal("x,n2|x|3", Js("$$('cbl').get_SerializedValue() + '|' + $('cbl').getElementsByTagName('label')[2].textContent + '|' + $('cbl').getElementsByTagName('br').length"));
			_b.Find("#cbl input[value=y]").Click();
			Assert.True(_b.WaitFor("$('cbl').getElementsByTagName('label')[2].textContent == 'x,y,n2'"));
		}

		[Fact]
		public void ComboBoxPicksByMouseAndKeyboardAndTheEditableOneTakesText()
		{
			_b.Open("Lists/Lists.aspx");
			var input = _b.Find("#cb input");
			input.SendKeys("typed");
			Assert.Equal("", input.GetAttribute("value"));
			_b.Find("#cb .button").Click();
			Assert.True(_b.Find("#cb .list").Displayed);
			_b.Find("#cb .option[value=q]").Click();
			Assert.True(_b.WaitFor("$('lbl').innerHTML == 'cb=q'"));
			Assert.False(_b.Find("#cb .list").Displayed);
			// Down opens the list on Q, Up moves to P, Enter picks it
			input.SendKeys(Keys.Down + Keys.Up + Keys.Enter);
			Assert.True(_b.WaitFor("$('lbl').innerHTML == 'cb=p'"));
			Assert.Equal("P", input.GetAttribute("value"));
			_b.Find("#cbe input").SendKeys("Hello");
			_b.Find("[name=btn]").Click();
			Assert.True(_b.WaitFor("$('lbl').innerHTML == 'cbe=Hello'"));
			// the button's image comes through WebResource.axd
			Assert.Equal("200,image/png", Js("(function(x) { x.open('GET', getComputedStyle(document.querySelector('#cb .button')).backgroundImage.slice(5, -2), false); x.send(); return [x.status, x.getResponseHeader('Content-Type')]; })(new XMLHttpRequest())"));
		}

		[Fact]
		public void TextsWithMarkupShowAsTextFromTheServerAndFromTheClient()
		{
			_b.Open("Lists/Markup.aspx");
			const string texts = "[$('ddl').options[0].text, $('ddl').getElementsByTagName('optgroup')[0].label, $('cbl').textContent.trim(), $('cb').querySelector('.option').textContent.trim(), document.querySelectorAll('form i').length]";
			Assert.Equal("<i>One</i>,<i>G</i>,<i>G</i><i>One</i>,<i>One</i>,0", Js(texts));
			// the items come back and the client renders them again
			const string old = "[$('ddl').options[0], $('cbl').getElementsByTagName('label')[0], $('cb').querySelector('.option')]";
			_b.Script(old + ".forEach(function(e) { e.__old = 1; });");
			_b.Find("[name=btn]").Click();
			Assert.True(_b.WaitFor(old + ".every(function(e) { return e && !e.__old; })"));
			Assert.Equal("<i>One</i>,<i>G</i>,<i>G</i><i>One</i>,<i>One</i>,0", Js(texts));
			Assert.True(_b.SamePage);
		}
	}

	public class ListValueTests
	{
		[Fact]
		public void DataBindCopiesAnEmptyFirstItem()
		{
			var ddl = new DropDownList();
			ddl.FirstItems.Add(new ListItem());
			ddl.DataBind(new[] { new { V = "1", T = "One" } }, "V", "T", null);
			Assert.Equal(new[] { null, "1" }, new[] { ddl.Items[0].Value, ddl.Items[1].Value });
		}

		[Fact]
		public void SelectedItemsLeaveOutAValueWithNoItem()
		{
			var lb = new ListBox();
			lb.Items.Add(new ListItem { Value = "a" });
			lb.Value = "a,gone";
			Assert.Single(lb.SelectedItems);
			Assert.Equal("a", lb.Value);
		}
	}
}
