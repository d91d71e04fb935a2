using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using OpenQA.Selenium;
using OpenQA.Selenium.Chrome;
using Xunit;

namespace TELLAVEL.Tests
{
	/// <summary>
	/// Headless Chromium (Debian's chromium and chromium-driver) against the host of HostFixture.
	/// </summary>
	public class BrowserFixture : IDisposable
	{
		public readonly HostFixture Host = new HostFixture(18090);
		public readonly ChromeDriver Driver;

		public BrowserFixture()
		{
			var options = new ChromeOptions { BinaryLocation = Which("chromium") };
			options.AddArguments("--headless=new", "--no-sandbox", "--disable-dev-shm-usage");
			var driver = Which("chromedriver");
			var service = ChromeDriverService.CreateDefaultService(Path.GetDirectoryName(driver), Path.GetFileName(driver));
			service.HideCommandPromptWindow = true;
			Driver = new ChromeDriver(service, options, TimeSpan.FromSeconds(120));
		}

		static string Which(string name)
		{
			using (var p = Process.Start(new ProcessStartInfo("sh", "-c \"command -v " + name + "\"") { RedirectStandardOutput = true, UseShellExecute = false }))
				return p.StandardOutput.ReadToEnd().Trim();
		}

		/// <summary>Opens a page of the test site and marks its window, so that a reload shows.</summary>
		public void Open(string path)
		{
			Driver.Navigate().GoToUrl(Host.Root + path);
			Script("window.__marker = 1;");
		}

		public object Script(string script, params object[] args) => ((IJavaScriptExecutor)Driver).ExecuteScript(script, args);

		public IWebElement Find(string css) => Driver.FindElement(By.CssSelector(css));

		/// <summary>Waits until the script gives true (or a second has passed ten times).</summary>
		public bool WaitFor(string condition)
		{
			for (var i = 0; i < 100; i++)
			{
				if (Script("return !!(" + condition + ");") is bool b && b)
					return true;
				Thread.Sleep(100);
			}
			return false;
		}

		/// <summary>Whether the page was not reloaded since Open.</summary>
		public bool SamePage => Script("return window.__marker === 1;") is bool b && b;

		public void Dispose()
		{
			Driver.Quit();
			Host.Dispose();
		}
	}

	[CollectionDefinition("Browser")]
	public class BrowserCollection : ICollectionFixture<BrowserFixture> { }
}
