using Xunit;

namespace TELLAVEL.Tests
{
	/// <summary>
	/// The client runtime in headless Chromium against the host: the example and the simple controls'
	/// round trips through their scenarios.
	/// </summary>
	[Collection("Browser")]
	public class BrowserTests
	{
		readonly BrowserFixture _b;

		public BrowserTests(BrowserFixture b) { _b = b; }

		[Fact]
		public void ExampleGreetsWithoutReloading()
		{
			_b.Open("Default.aspx");
			_b.Find("#txtName").SendKeys("Browser");
			_b.Find("[name=btnGreet]").Click();
			Assert.True(_b.WaitFor("document.getElementById('lblResult').innerHTML == 'Hello, Browser!'"));
			Assert.True(_b.SamePage);
		}
	}
}
