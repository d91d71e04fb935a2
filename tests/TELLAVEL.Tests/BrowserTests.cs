/*
 * Checks the client runtime in the shared headless browser against the test site's pages. Each
 * test opens a page, which also sets the window marker, then acts through clicks, typed keys or
 * injected script. Because replies arrive asynchronously, each result is polled with WaitFor.
 * SamePage at the end shows that no full reload happened. All tests in the "Browser" collection
 * use one browser, so a test that changes its state, such as the user agent, sets it back before
 * it ends.
 */
using OpenQA.Selenium;
using Xunit;

namespace TELLAVEL.Tests
{
	/// <summary>
	/// The client runtime in headless Chromium against the host: the example, and Client.aspx, whose
	/// scenarios, controls and references cover the round trips.
	/// </summary>
	[Collection("Browser")]
	public class BrowserTests
	{
		/// <summary>
		/// One browser and host for every test in the "Browser" collection; state left by one test
		/// carries over to the next.
		/// </summary>
		readonly BrowserFixture _b;

		public BrowserTests(BrowserFixture b) { _b = b; }

		/// <summary>
		/// Polls for up to about ten seconds until lblOut's innerHTML equals the text exactly; the
		/// text goes into the script as a quoted literal.
		/// </summary>
		bool Shows(string text) => _b.WaitFor("document.getElementById('lblOut').innerHTML == " + Quote(text));

		/// <summary>
		/// Only single quotes are escaped: it's becomes 'it\'s'. No other character is changed.
		/// </summary>
		static string Quote(string s) => "'" + s.Replace("'", "\\'") + "'";

		/// <summary>
		/// Matches an element by its name attribute or by its id, so postback buttons and id-only
		/// elements are both found; FindElement takes the first match in document order.
		/// </summary>
		void Click(string name) => _b.Find("[name=" + name + "], #" + name).Click();

		[Fact]
		public void ExampleGreetsWithoutReloading()
		{
			_b.Open("Default.aspx");
			_b.Find("#txtName").SendKeys("Browser");
			_b.Find("[name=btnGreet]").Click();
			Assert.True(_b.WaitFor("document.getElementById('lblResult').innerHTML == 'Hello, Browser!'"));
			Assert.True(_b.SamePage);
		}

		[Fact]
		public void SimpleControlsPostTheirEventsAndValuesAndShowWhatTheServerChanged()
		{
			_b.Open("Client.aspx");
			// Setting the value by script fires no change event, so only the button click posts.
			_b.Script("txt.value = 'abc';");
			Click("btn");
			Assert.True(Shows("btn abc from page"));
			Click("lnk");
			Assert.True(Shows("lnk abc +Click"));
			Click("img");
			Assert.True(Shows("img abc"));
			// Tab moves focus out of the box, which fires the change event that the text box posts
			// on.
			_b.Find("#txt").SendKeys("d" + Keys.Tab);
			Assert.True(Shows("txt abcd"));
			Click("chk");
			Assert.True(Shows("chk True"));
			Click("r2");
			Assert.True(Shows("grp r2"));
			Click("btnChange");
			// The new caption shows that the reply arrived, so the other controls the server set
			// can then be read directly.
			Assert.True(_b.WaitFor("btnChange.value == 'Changed'"));
			Assert.Equal("from server|true|true", _b.Script("return [hid.value, chkOut.checked, txtOff.disabled].join('|');"));
			Assert.Equal("<label id=\"lblPanel\">panel 1</label>", _b.Script("return upd.innerHTML;"));
			Click("btn");
			Assert.True(Shows("btn abcd from server"));
			Assert.True(_b.SamePage);
		}

		[Fact]
		public void ScenarioEventsRunInOrderAndErrorsRedirectsPageAndGetModesWork()
		{
			_b.Open("Client.aspx");
			_b.Script("txt.value = 'abc';");
			Click("btn");
			Assert.True(Shows("btn abc from page"));
			Assert.Equal("Pi,Pe,R,D", _b.Script("return events.join(',');"));
			// Empties the list so that the failing post's events are compared on their own.
			_b.Script("events = [];");
			Click("btnFail");
			// The failing scenario records three events, so waiting for that count is enough.
			Assert.True(_b.WaitFor("events.length == 3"));
			Assert.Equal("Pi,Pe,O", _b.Script("return events.join(',');"));
			Click("btnGet");
			Assert.True(Shows("get GET abc"));
			Click("btnPage");
			// The marker must be gone, which proves a real page load, unlike the Ajax posts before
			// it.
			Assert.True(_b.WaitFor("window.__marker !== 1 && document.getElementById('lblOut').innerHTML == 'page abc'"));
			_b.Open("Redirect.aspx");
			Click("btnGo");
			Assert.True(_b.WaitFor("location.pathname == '/Default.aspx'"));
		}

		[Fact]
		public void ControlReferencesGroupsAndGlobalReferencesDecideWhatTravels()
		{
			_b.Open("Client.aspx");
			// These values are set before the post, so the test can see which of them the server
			// receives.
			_b.Script("txt.value = 'abc'; hid.value = 'hidden'; txtOff.disabled = true; txtOff.value = 'kept';");
			Click("btnRefs");
			// txt by reference, hid by the global reference, txtOff's value by the group and its Enabled by
			// reference; txtOff sends back Enabled alone
			Assert.True(Shows("refs abc|hidden|False"));
			// The reply enables txtOff again but leaves its value as the browser had it.
			Assert.Equal("false kept", _b.Script("return txtOff.disabled + ' ' + txtOff.value;"));
		}

		[Fact]
		public void StartupScriptsClientIdsHashAndPageEventsComeAfterTheReply()
		{
			_b.Open("Client.aspx");
			Click("btnChange");
			// The startup script sent with the reply sets this flag.
			Assert.True(_b.WaitFor("window.__started == 1"));
			Assert.Equal("#tab=2", _b.Script("return location.hash;"));
			Assert.Equal(true, _b.Script("return window.lblPanel === $$('lblPanel') && lblPanel.get_Element().innerHTML == 'panel 1';"));
			// Raises a page event directly from script, with no control clicked.
			_b.Script("TELLAVEL.Turbo.RaisePageEvent(peHello, 'hi', psMain);");
			Assert.True(Shows("page event hi"));
		}

		[Fact]
		public void JavaScriptStaysOnAcrossAjaxPostsAndAReload()
		{
			_b.Open("Client.aspx");
			for (var i = 0; i < 3; i++)
			{
				// The label is cleared on each pass, so WaitFor sees this post's reply and not the
				// previous one.
				_b.Script("lblOut.innerHTML = '';");
				Click("btn");
				Assert.True(_b.WaitFor("lblOut.innerHTML != ''"));
			}
			Assert.Equal("js True", _b.Script("return lblJs.innerHTML;"));
			// After a full reload, the page still reports JavaScript as on.
			_b.Driver.Navigate().Refresh();
			Assert.Equal("js True", _b.Script("return lblJs.innerHTML;"));
		}

		[Fact]
		public void OptimizedAndCombinedScriptsBehaveTheSame()
		{
			_b.Open("Scripted/Client.aspx");
			// ExecuteScript returns JavaScript numbers as long, so zero is compared as 0L.
			Assert.Equal(0L, _b.Script("return document.querySelectorAll('script[src*=\"?r=\"]').length;"));
			_b.Script("txt.value = 'abc';");
			Click("btn");
			Assert.True(Shows("btn abc from page"));
			Assert.Equal("Pi,Pe,R,D", _b.Script("return events.join(',');"));
			Click("btnChange");
			Assert.True(_b.WaitFor("window.__started == 1 && btnChange.value == 'Changed'"));
		}

		[Fact]
		public void OldInternetExplorerGetsItsVariantsAndPostsTheSame()
		{
			// The agent is saved so the finally block can restore it for the tests that share this
			// browser.
			var agent = (string)_b.Script("return navigator.userAgent;");
			UserAgent("Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 6.0)");
			try
			{
				_b.Open("Client.aspx");
				// Expects three tags, one matching each variant script name.
				Assert.Equal(3L, _b.Script("return document.querySelectorAll('script[src*=\"Elements_IE\"], script[src*=\"Events_IE\"], script[src*=\"NamedAnchors\"]').length;"));
				_b.Script("txt.value = 'ie';");
				Click("btn");
				Assert.True(Shows("btn ie from page"));
			}
			finally
			{
				UserAgent(agent);
			}
		}

		/// <summary>
		/// Sends a DevTools command that overrides the user agent for the browser's later requests.
		/// </summary>
		void UserAgent(string agent) => _b.Driver.ExecuteCdpCommand("Network.setUserAgentOverride", new System.Collections.Generic.Dictionary<string, object> { ["userAgent"] = agent });
	}
}
