using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace TELLAVEL.Tests
{
	/// <summary>
	/// The example site in the real host: pages, posts, the resource handler and the pages section.
	/// </summary>
	[Collection("Host")]
	public class HostTests
	{
		readonly HostFixture _host;

		public HostTests(HostFixture host) { _host = host; }

		static string WithoutScriptKeys(string html) => Regex.Replace(Regex.Replace(html, @"k=-?\d+", "k="), @"<script[^>]*>\s*//<!\[CDATA\[.*?</script>", "", RegexOptions.Singleline);

		[Fact]
		public void GetRendersThePageAndThePooledPageRendersTheSame()
		{
			Assert.Equal(200, _host.Get("Default.aspx", out var first));
			Assert.Contains("<input id=\"txtName\" name=\"txtName\" type=\"text\" />", first);
			Assert.Contains("name=\"btnGreet\" value=\"Greet\" type=\"submit\"", first);
			Assert.Equal(200, _host.Get("Default.aspx", out var second));
			Assert.Equal(first, second);
		}

		[Fact]
		public void PooledPageStartsEachRequestFromItsFirstState()
		{
			// the page's very first request adds an item; later requests start without it
			static int Options(string html) => Regex.Matches(html, "<option").Count;
			_host.Get("Pooled.aspx", out var page, "btnAdd=Add");
			Assert.Equal(2, Options(page));
			_host.Get("Pooled.aspx", out page, "btnAdd=Add");
			Assert.Equal(2, Options(page));
			_host.Get("Pooled.aspx", out page);
			Assert.Equal(1, Options(page));
		}

		[Fact]
		public void TheStateFieldTravelsWithAFormPostAndAnEntryOfAnotherControlIsPassedOver()
		{
			// a validator whose control is not there and a radio group with no scenario leave the page working
			Assert.Equal(200, _host.Get("State.aspx", out var page));
			// a post without scripts sends the form's fields: the state field brings the button's text back
			var fields = Regex.Matches(page, "<input type=\"hidden\"[^>]*? name=\"(\\w+)\"[^>]*? value=\"([^\"]*)\"").Cast<Match>()
				.Select(m => m.Groups[1].Value + "=" + WebUtility.UrlEncode(WebUtility.HtmlDecode(m.Groups[2].Value)));
			_host.Get("State.aspx", out page, string.Join("&", fields) + "&btn=Post");
			Assert.Matches("<label[^>]*>was first visit</label>", page);
			// the state a scenario posts for a control that is not the library's is passed over
			_host.Get("State.aspx", out var json, "__T=btn&__N=Click&_V=" + WebUtility.UrlEncode("{plain:{V:{a:[1]}},btnOther:{Tx:\"sent\"}}"));
			Assert.Equal("{O:[{I:\"lblOut\",V:\"was sent\"}]}", json);
		}

		[Fact]
		public void FormPostRaisesTheServerClick()
		{
			Assert.Equal(200, _host.Get("Default.aspx", out var page, "txtName=World&btnGreet=Greet"));
			Assert.Matches("<label[^>]*>Hello, World!</label>", page);
			Assert.Contains("value=\"World\"", page);
			_host.Get("Default.aspx", out page, "txtName=&btnGreet=Greet");
			Assert.Matches("<label[^>]*>Hello, !</label>", page);
			_host.Get("Default.aspx", out page);
			Assert.Matches("<label[^>]*></label>", page);
		}

		[Fact]
		public void TurboPostAnswersTheControlsAndRedirects()
		{
			Assert.Equal(200, _host.Request("Default.aspx", "__T=btnGreet&__N=Click&txtName=Turbo", out var json, out var type));
			Assert.Equal("{O:[{I:\"lblResult\",V:\"Hello, Turbo!\"}]}", json);
			Assert.StartsWith("text/json", type);
			Assert.Equal(200, _host.Get("Redirect.aspx", out var redirect, "__T=btnGo&__N=Click"));
			Assert.Equal("#####302/Default.aspx", redirect);
		}

		[Fact]
		public void ResourceHandlerServesResourcesAndPageContent()
		{
			Assert.Equal(200, _host.Request("TurboResource.axd?r=TELLAVEL.Turbo.Res.Img.ComboBoxDownButton.png", null, out var png, out var type));
			Assert.Equal("image/png", type);
			Assert.StartsWith("\uFFFDPNG", png);
			_host.Get("Default.aspx", out var page);
			var key = Regex.Match(page, @"TurboResource\.axd\?k=(-?\d+)").Groups[1].Value;
			Assert.Equal(200, _host.Request("TurboResource.axd?k=" + key, null, out var script, out type));
			Assert.StartsWith("text/javascript", type);
			Assert.Contains("TELLAVEL.Turbo.Common.PostScenarios={psGreet:", script);
			Assert.Contains("TELLAVEL.Turbo.Common.Init(\"form1\",\"/\");", script);
			Assert.Equal(500, _host.Get("TurboResource.axd?k=12345", out var error));
			Assert.Contains("The specified key wasn&#39;t found.", error);
			Assert.Equal(500, _host.Get("TurboResource.axd?r=TELLAVEL.Turbo.Res.Img.Nothing.png", out error));
			Assert.Contains("failed to load", error);
			// a resource of another assembly (System.Web's) is not served
			Assert.Equal(500, _host.Get("TurboResource.axd?r=folder.gif", out error));
			Assert.Contains("failed to load", error);
			Assert.Equal(500, _host.Get("TurboResource.axd", out error));
			Assert.Contains("Invalid request.", error);
		}

		[Fact]
		public void PagesSectionAndPagePropertiesChangeWhatThePageWrites()
		{
			// the debug default: nothing combined or optimized
			_host.Get("Default.aspx", out var page);
			Assert.Contains("'psGreet'", page);
			_host.Get("Scripts.aspx", out page);
			Assert.Contains("src=\"/app.js\"", page);
			// the section combines the scripts into one served resource and shortens the scenario's id
			_host.Get("Optimized/Default.aspx", out page);
			Assert.Contains("RaiseClick(event, null, 'P0', null)", page);
			_host.Get("Combined/Scripts.aspx", out page);
			Assert.DoesNotContain("app.js", page);
			var key = Regex.Match(page, @"TurboResource\.axd\?k=(-?\d+)").Groups[1].Value;
			_host.Get("TurboResource.axd?k=" + key, out var combined);
			Assert.StartsWith("function hello(name){return\"Hello, \"+name;}", combined);
			// page properties over the section
			_host.Get("Optimized/DefaultPageSetting.aspx", out page);
			Assert.Contains("'psGreet'", page);
			_host.Get("Combined/ScriptsPageSetting.aspx", out page);
			Assert.Contains("src=\"/app.js\"", page);
		}

		[Fact]
		public void OptimizedStylesShortenIdsAndClassesAlikeInMarkupStylesAndScripts()
		{
			Assert.Equal(200, _host.Get("Styled.aspx", out var page));
			Assert.Contains(".a{color:red;}#b .a{font-weight:bold;}", page);
			Assert.Contains("<div id=\"b\"><span class=\"a\">Hi</span></div>", page);
			Assert.Contains("$(\"a\");document.getElementById('box').className=\"a\";", page);
		}
	}
}
