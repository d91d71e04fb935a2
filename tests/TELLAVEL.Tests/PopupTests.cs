/*
 * Drives the popup pages through a shared browser fixture and checks what a user would see. A
 * modal panel opens, is dragged by its title, and closes by button, link, Enter key or server
 * round trip. The mouse reaches different elements under each blocking mode. A progress indicator
 * appears only for slow posts. A delayed-load panel shows its content. ElementSearch gives the
 * same results as querySelectorAll. Page state is read back through small scripts run in the page.
 */
using OpenQA.Selenium;
using OpenQA.Selenium.Interactions;
using Xunit;

namespace TELLAVEL.Tests
{
	/// <summary>
	/// ModalPopupPanel, TurboProgress and DelayedLoadPanel in headless Chromium (pages in Site/Popups;
	/// Modal.aspx runs on the custom ElementSearch engine).
	/// </summary>
	[Collection("Browser")]
	public class PopupTests
	{
		/// <summary>
		/// The fixture comes from the Browser collection, so xUnit never runs these tests in
		/// parallel with other tests in that collection.
		/// </summary>
		readonly BrowserFixture _b;

		public PopupTests(BrowserFixture b) { _b = b; }

		/// <summary>
		/// Only the inline display style is checked, so a panel hidden by a stylesheet rule would
		/// still count as shown.
		/// </summary>
		bool Shown(string id) => (bool)_b.Script("return document.getElementById(arguments[0]).style.display != 'none';", id);

		/// <summary>The id, class or name of the element that the mouse meets over the middle of the first match.</summary>
		string At(string css) => (string)_b.Script("var r = document.querySelector(arguments[0]).getBoundingClientRect(), e = document.elementFromPoint(r.left + r.width / 2, r.top + r.height / 2); return e.id || e.className || e.name;", css);

		[Fact]
		public void ModalPopupPanelOpensMovesAndClosesAsItsControlsSay()
		{
			_b.Open("Popups/Modal.aspx");
			Assert.False(Shown("pop"));
			_b.Find("[name=btnOpen]").Click();
			Assert.True(Shown("pop"));
			var x = (long)_b.Script("return document.getElementById('pop').offsetLeft;");
			// Dragging the title 40 pixels left must move offsetLeft by exactly that much, for
			// example from 300 to 260.
			new Actions(_b.Driver).ClickAndHold(_b.Find("#pop .title span")).MoveByOffset(-40, 30).Release().Perform();
			Assert.Equal(x - 40, (long)_b.Script("return document.getElementById('pop').offsetLeft;"));
			_b.Find("[name=btnCancel]").Click();
			Assert.False(Shown("pop"));
			_b.Find("[name=btnOpen]").Click();
			_b.Find("#pop .title a").Click();
			Assert.False(Shown("pop"));
			_b.Find("[name=btnServer]").Click();
			// btnServer shows the popup through a post, so the test waits for the display change
			// instead of reading it at once.
			Assert.True(_b.WaitFor("document.getElementById('pop').style.display == ''"));
			_b.Find("#txt").SendKeys(Keys.Enter);
			Assert.True(_b.WaitFor("document.getElementById('pop').style.display == 'none'"));
			_b.Find("[name=btnServer]").Click();
			Assert.True(_b.WaitFor("document.getElementById('pop').style.display == ''"));
			_b.Find("#btnOk").Click();
			Assert.True(_b.WaitFor("document.getElementById('pop').style.display == 'none'"));
			Assert.True(_b.SamePage);
		}

		[Fact]
		public void ModalPopupPanelBlocksAsBlockingModeSays()
		{
			_b.Open("Popups/Modal.aspx");
			_b.Find("[name=btnNone]").Click();
			// With the non-blocking popup open, the point over btnServer still reaches btnServer
			// itself.
			Assert.Equal("btnServer", At("[name=btnServer]"));
			_b.Script("$$('popNone').set_Shown(false);");
			_b.Find("[name=btnBg]").Click();
			// A background-blocking popup puts ModalPopupBlocker over the page's button. btnAbove
			// is still reached until its own popup opens, and then the blocker covers it too.
			Assert.Equal("ModalPopupBlocker", At("[name=btnServer]"));
			Assert.Equal("btnAbove", At("[name=btnAbove]"));
			_b.Find("[name=btnAbove]").Click();
			Assert.Equal("ModalPopupBlocker", At("[name=btnAbove]"));
			// The a typed while the popups are open reaches txtPage. After they close and the
			// plain modal opens, the b aimed at txtPage is lost while c reaches txt, giving 'a c'.
			_b.Find("#txtPage").SendKeys("a");
			_b.Script("$$('popAbove').set_Shown(false); $$('popBg').set_Shown(false);");
			_b.Find("[name=btnOpen]").Click();
			_b.Find("#txtPage").SendKeys("b");
			_b.Find("#txt").SendKeys("c");
			Assert.Equal("a c", _b.Script("return document.getElementById('txtPage').value + ' ' + document.getElementById('txt').value;"));
		}

		[Fact]
		public void TurboProgressShowsWhileAPostOfItsScenariosTakesLongerThanItsDelay()
		{
			_b.Open("Popups/Progress.aspx");
			Assert.False(Shown("prg"));
			_b.Find("[name=btnQuick]").Click();
			Assert.True(_b.WaitFor("document.getElementById('lbl').innerHTML == 'Quick'"));
			// The 600 ms pause gives any delayed showing time to happen before the test checks
			// that the indicator stayed hidden for the quick post.
			System.Threading.Thread.Sleep(600);
			Assert.False(Shown("prg"));
			_b.Find("[name=btnSlow]").Click();
			// For the slow post, the indicator must appear while the post runs and be hidden again
			// once the label reads Done.
			Assert.True(_b.WaitFor("document.getElementById('prg').style.display == ''"));
			Assert.True(_b.WaitFor("document.getElementById('lbl').innerHTML == 'Done'"));
			Assert.False(Shown("prg"));
		}

		[Fact]
		public void DelayedLoadPanelShowsItsInitialTemplateThenLoadsItsContent()
		{
			_b.Open("Popups/Delayed.aspx");
			Assert.True(_b.WaitFor("document.getElementById('lblContent') != null"));
			Assert.Equal("Loaded", _b.Script("return document.getElementById('lblContent').innerHTML;"));
			Assert.True(_b.WaitFor("window.__complete === 1 && window.__initial === 'complete Loading...'"));
		}

		[Fact]
		public void CustomElementSearchFindsWhatTheBrowserFinds()
		{
			_b.Open("Popups/Modal.aspx");
			// Each selector runs through both ElementSearch.Find and querySelectorAll. Any
			// selector whose results differ in count or order is collected, so an empty string
			// means they all agree.
			Assert.Equal("", _b.Script(@"var bad = [];
				['div', '#pop > div[onselectstart]', '.title span, .body input', ""input[type='text']"", 'div :first-child', 'form > input:last-child', '*.big > div.body > input'].forEach(function(s)
				{
					var a = ElementSearch.Find(s), b = [].slice.call(document.querySelectorAll(s));
					if(a.length != b.length || a.some(function(e, i) { return e !== b[i]; })) bad.push(s);
				});
				return bad.join();"));
			// Given a root element, Find searches only inside it, here finding the three inputs of
			// pop.
			Assert.Equal(3L, _b.Script("return ElementSearch.Find('input', document.getElementById('pop')).length;"));
		}
	}
}
