/*
 * Tests the captcha key store and, through the shared host, the Families page. CaptchaManager
 * keeps its keys per IP address between tests, so each test uses an address of its own. The host
 * tests read the page, follow its image link and send Turbo posts, then compare the JSON answers
 * whole.
 */
using System.Drawing;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using TELLAVEL.DotNetUtils;
using TELLAVEL.Turbo;
using TELLAVEL.Turbo.Controls;
using Xunit;

namespace TELLAVEL.Tests
{
	public class CaptchaManagerTests
	{
		[Fact]
		public void KeysComeFromTheRangesValidateOnceAndTheOldestMakesWay()
		{
			// An address of its own keeps these keys apart from keys that other tests leave in
			// CaptchaManager.
			var ip = IPAddress.Parse("127.0.0.9");
			var keys = Enumerable.Range(0, 4).Select(i => CaptchaManager.GetNewKey(ip, 12, new[] { new Range<char>('a', 'c'), new Range<char>('7', '7') })).ToArray();
			Assert.All(keys, k => Assert.Matches("^[abc7]{12}$", k));
			Assert.Contains(keys, k => k.Contains('7'));
			// three keys per address: the fourth drops the first
			Assert.False(CaptchaManager.Validate(ip, keys[0]));
			// A key validates only for the address it was issued to.
			Assert.False(CaptchaManager.Validate(IPAddress.Parse("127.0.0.10"), keys[3]));
			Assert.True(CaptchaManager.Validate(ip, keys[3]));
			// A key validates once, and a second try with it fails.
			Assert.False(CaptchaManager.Validate(ip, keys[3]));
			// keys[1] outlives both the dropping of keys[0] and the use of keys[3].
			Assert.True(CaptchaManager.Validate(ip, keys[1]));
		}

		[Fact]
		public void AsManyWrongGuessesAsKeysRemoveTheKeys()
		{
			var ip = IPAddress.Parse("127.0.0.11");
			var key = CaptchaManager.GetNewKey(ip, 8, new[] { new Range<char>('a', 'z') });
			for (int i = 0; i < CaptchaManager.NumKeysPerIPAddress; i++)
				Assert.False(CaptchaManager.Validate(ip, "0"));
			// As many wrong guesses as an address may hold keys leave the real key unusable.
			Assert.False(CaptchaManager.Validate(ip, key));
		}

		[Fact]
		public void EqualSettingsShareOneKey()
		{
			var key = CaptchaManager.GetSettingsKey(new CaptchaSettings());
			Assert.Matches("^[a-z0-9]{20}$", key);
			Assert.Equal(key, CaptchaManager.GetSettingsKey(new CaptchaSettings()));
			var other = new CaptchaSettings(4, new Size(60, 20), new[] { new Range<char>('a', 'b') });
			var otherKey = CaptchaManager.GetSettingsKey(other);
			Assert.NotEqual(key, otherKey);
			// The settings key maps back to the very object it was made from.
			Assert.Same(other, CaptchaManager.GetSettingsByKey(otherKey));
		}
	}

	/// <summary>
	/// Site/Families/Families.aspx in the real host: a captcha, a modal popup, an auto-complete
	/// extender and a grouped repeater.
	/// </summary>
	[Collection("Host")]
	public class FamiliesHostTests
	{
		const string Page = "Families/Families.aspx";
		readonly HostFixture _host;

		public FamiliesHostTests(HostFixture host) { _host = host; }

		[Fact]
		public void CaptchaServesItsImageAndRejectsAWrongKey()
		{
			Assert.Equal(200, _host.Get(Page, out var page));
			// The image's s parameter has the 20-character form that GetSettingsKey makes.
			var src = Regex.Match(page, "<img id=\"cap_I\" src=\"(TurboCaptcha\\.axd\\?s=[a-z0-9]{20})\" />").Groups[1].Value;
			Assert.Equal(200, _host.Request("Families/" + src, null, out var image, out var type));
			Assert.Equal("image/gif", type);
			Assert.StartsWith("GIF8", image);
			// __T names the control and __N its event. For the wrong key "0000" the answer sets
			// cap's value to "false".
			_host.Get(Page, out var json, "__T=btnCheck&__N=Click&cap=0000");
			Assert.Equal("{O:[{I:\"cap\",V:\"false\"}]}", json);
		}

		[Fact]
		public void PopupButtonsShowAndHideItAndOkClosesItOnTheServer()
		{
			_host.Get(Page, out var page);
			// Opening and closing run on the client only; returning false keeps the button from
			// posting.
			Assert.Contains("<input onclick=\"$$(&quot;pop&quot;).set_Shown(true);return false;\" name=\"btnOpen\"", page);
			Assert.Contains("<span>Hi</span><a onclick=\"$$(&quot;pop&quot;).set_Shown(false);\">x</a>", page);
			_host.Get(Page, out var json, "__T=btnOk&__N=Click");
			// The OK handler hides the popup on the server, which comes back as S:false.
			Assert.Equal("{O:[{I:\"pop\",S:false}]}", json);
		}

		[Fact]
		public void AutoCompleteAnswersTheHandlersSuggestions()
		{
			// __A carries the typed text "ab" to the handler, and its suggestions come back under
			// M.
			_host.Get(Page, out var json, "__T=ace&__N=GetSuggestions&__A=ab");
			Assert.Equal("{M:[\"ab1\",\"ab2\"]}", json);
		}

		[Fact]
		public void GroupedRepeaterRendersEachGroupBetweenItsHeaderAndFooter()
		{
			_host.Get(Page, out var page);
			// Group headers get ids of their own (G0H_0, G0H_1), while item indexes run on across
			// groups, so Leek is item 2.
			Assert.Contains("<div id=\"rep_C\"><h3><label id=\"rep_G0H_0_k\">Fruit</label></h3><p><label id=\"rep_0_n\">Apple</label></p><p><label id=\"rep_1_n\">Pear</label></p><hr/>"
				+ "<h3><label id=\"rep_G0H_1_k\">Veg</label></h3><p><label id=\"rep_2_n\">Leek</label></p><hr/></div>", page);
		}
	}
}
