using OpenQA.Selenium;
using Xunit;

namespace TELLAVEL.Tests
{
	/// <summary>
	/// Site/Tabs in headless Chromium: tab panels in a tab container, an auto-complete extender, and
	/// an entity control that a user control of the site holds.
	/// </summary>
	[Collection("Browser")]
	public class TabsAutoCompleteTests
	{
		const string Shown = "['p1','p2','p3'].map(function(id) { return document.getElementById(id).offsetHeight > 0 ? 1 : 0; }).join('')";
		readonly BrowserFixture _b;

		public TabsAutoCompleteTests(BrowserFixture b) { _b = b; }

		[Fact]
		public void TabHeadersShowTheirPanelsTheActiveTabStaysAfterAPostAndADisabledOneGivesWay()
		{
			_b.Open("Tabs/Tabs.aspx");
			_b.Find("#tc .tabs span:nth-child(2)").Click();
			Assert.Equal("010", _b.Script("return " + Shown + ";"));
			_b.Find("[name=btnPost]").Click();
			Assert.True(_b.WaitFor("window.__marker === undefined && " + Shown + " == '010'"));
			// the server disables the active panel; the update panel brings its tab hidden and the first one active
			_b.Script("window.__marker = 1;");
			_b.Find("[name=btnDisable]").Click();
			Assert.True(_b.WaitFor(Shown + " == '100' && document.querySelector('#tc .tabs span:nth-child(2)').offsetWidth == 0"));
			Assert.True(_b.SamePage);
		}

		[Fact]
		public void AUserControlHandsThePostedActiveTabDownToTheContainerItHolds()
		{
			_b.Open("Tabs/Nested.aspx");
			// the user control is not posted itself; the container's state goes under its client id
			Assert.Equal("uc_tc", _b.Script("return TELLAVEL.Turbo.Common.PostScenarios.psPost.W.map(function(w) { return w.I; }).join(',');"));
			_b.Find("#uc_tc .tabs span:nth-child(2)").Click();
			_b.Find("[name=btnPost]").Click();
			Assert.True(_b.WaitFor("document.getElementById('lbl').innerHTML == 'tab 1'"));
			Assert.True(_b.SamePage);
		}

		[Fact]
		public void TypingListsTheServersSuggestionsTheArrowsMoveAndEnterPicks()
		{
			_b.Open("Tabs/AutoComplete.aspx");
			var box = _b.Find("#txt");
			box.SendKeys("ab");
			Assert.True(_b.WaitFor("document.querySelector('#ace ul').style.display == 'block'"));
			Assert.Equal("abx,aby,abz", _b.Script("return Array.prototype.map.call(document.querySelectorAll('#ace li'), function(li) { return li.innerHTML; }).join(',');"));
			box.SendKeys(Keys.Down + Keys.Down + Keys.Down + Keys.Up + Keys.Enter);
			Assert.Equal("aby", box.GetAttribute("value"));
			Assert.Equal("none", _b.Script("return document.querySelector('#ace ul').style.display;"));
			Assert.True(_b.SamePage);
		}

		[Fact]
		public void AnEntityControlInAUserControlKeepsItsValueAcrossAPost()
		{
			_b.Open("Tabs/Entity.aspx");
			Assert.Equal("uc_city_Child", _b.Script("return $$('uc_city').get_Child().get_ClientId();"));
			_b.Find("#uc_city_Child").SendKeys("Paris");
			_b.Find("[name=btnPost]").Click();
			Assert.True(_b.WaitFor("window.__marker === undefined && document.querySelector('label').innerHTML == 'City: Paris'"));
			Assert.Equal("Paris", _b.Find("#uc_city_Child").GetAttribute("value"));
		}
	}
}
