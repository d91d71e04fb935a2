// Captcha and FileUpload: browser tests (Site/Upload) and multipart posts without JavaScript.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace TELLAVEL.Tests
{
	/// <summary>
	/// Captcha and FileUpload in headless Chromium (Site/Upload). The captcha's markup settings make
	/// its key five "Q"s, so that a test knows the key the image shows.
	/// </summary>
	[Collection("Browser")]
	public class CaptchaUploadBrowserTests
	{
		/// <summary>
		/// The browser fixture shared by the "Browser" collection.
		/// </summary>
		readonly BrowserFixture _b;

		public CaptchaUploadBrowserTests(BrowserFixture b) { _b = b; }

		/// <summary>
		/// Empties the result label first, so the wait ends on this check's reply rather than an
		/// earlier one. It replaces the key field's text, clicks btnCheck and returns the label's
		/// text.
		/// </summary>
		string Check(string key)
		{
			_b.Script("document.getElementById('lblResult').innerHTML = '';");
			_b.Find("#cap_K").Clear();
			_b.Find("#cap_K").SendKeys(key);
			_b.Find("[name=btnCheck]").Click();
			Assert.True(_b.WaitFor("document.getElementById('lblResult').innerHTML != ''"));
			return (string)_b.Script("return document.getElementById('lblResult').innerHTML;");
		}

		[Fact]
		public void CaptchaIsTrueForTheShownKeyOnly()
		{
			_b.Open("Upload/Captcha.aspx");
			// A key one character short fails, and so does an empty key. The right key is checked
			// last because a key validates only once.
			Assert.Equal("False", Check("QQQQ"));
			Assert.Equal("False", Check(""));
			Assert.Equal("True", Check("QQQQQ"));
		}

		[Fact]
		public void NewCodeShowsAnImageWithANewKey()
		{
			_b.Open("Upload/Captcha.aspx");
			Assert.Equal("True", Check("QQQQQ"));
			// a key validates once
			Assert.Equal("False", Check("QQQQQ"));
			// The old src is kept so that the wait below can tell when the image has been
			// replaced.
			var src = (string)_b.Script("return document.getElementById('cap_I').src;");
			_b.Find("#cap_R").Click();
			// Waits for both a new src and a finished load, so the next check runs against the new
			// code.
			Assert.True(_b.WaitFor("document.getElementById('cap_I').src != '" + src + "' && document.getElementById('cap_I').complete"));
			// The markup fixes the key, so the new code has the same five Qs. Its single use is
			// fresh and passes again.
			Assert.Equal("True", Check("QQQQQ"));
			Assert.True(_b.SamePage);
		}

		[Fact]
		public void CaptchaSettingsFromMarkupShapeTheImage()
		{
			_b.Open("Upload/Captcha.aspx");
			// naturalWidth and naturalHeight are the image's own pixel size, which the markup sets
			// to 200 by 60.
			Assert.True(_b.WaitFor("document.getElementById('cap_I').naturalWidth == 200 && document.getElementById('cap_I').naturalHeight == 60"));
		}

		[Fact]
		public void CaptchasOwnSizeKeyLengthAndCharactersShapeItsImageAndKey()
		{
			_b.Open("Upload/OwnCaptcha.aspx");
			// This captcha sets its own size, 120 by 40, and a four-character key of Zs, so ZZZ is
			// too short.
			Assert.True(_b.WaitFor("document.getElementById('cap_I').naturalWidth == 120 && document.getElementById('cap_I').naturalHeight == 40"));
			Assert.Equal("False", Check("ZZZ"));
			Assert.Equal("True", Check("ZZZZ"));
		}

		[Fact]
		public void ChosenFileUploadsThroughTheFrameAndThePostCarriesIt()
		{
			// the second view knows that JavaScript is on: the upload frame
			_b.Open("Upload/Upload.aspx");
			// This second view serves the upload frame.
			_b.Open("Upload/Upload.aspx");
			// 20000 bytes whose values count 0 to 255 and wrap, since the cast to byte keeps the
			// low eight bits.
			var file = Path.Combine(Path.GetTempPath(), "upload-test.bin");
			File.WriteAllBytes(file, Enumerable.Range(0, 20000).Select(i => (byte)i).ToArray());
			// a slow line: the frame posts a second after the file is chosen (more than nginx keeps in memory)
			Assert.True(_b.WaitFor("document.querySelector('#fu iframe').contentWindow.document.forms[0]"));
			// Shadows the frame form's submit, so the frame's call is delayed one second before
			// the prototype's real submit runs. This delay lets the 0% text be read before the
			// upload ends.
			_b.Script("var f = document.querySelector('#fu iframe').contentWindow.document.forms[0];"
				+ "f.submit = function() { setTimeout(function() { HTMLFormElement.prototype.submit.call(f); }, 1000); };");
			// A file input inside the frame can take a path by SendKeys only after switching into
			// the frame; switching back is needed before using the page again.
			_b.Driver.SwitchTo().Frame(_b.Find("#fu iframe"));
			_b.Find("input").SendKeys(file);
			_b.Driver.SwitchTo().DefaultContent();
			Assert.Equal("upload-test.bin 0%", _b.Script("return document.querySelector('#fu span').textContent;"));
			_b.Find("#txt").SendKeys("typed");
			// The page posts together with the typed field; the label then shows
			// name:length:MD5:field text.
			_b.Find("[name=btnSend]").Click();
			Assert.True(_b.WaitFor("document.getElementById('lblResult').innerHTML != ''"));
			Assert.Equal("upload-test.bin:20000:" + UploadHostTests.Md5(File.ReadAllBytes(file)) + ":typed", _b.Script("return document.getElementById('lblResult').innerHTML;"));
			// The progress text reaches 100% once the upload is done.
			Assert.Equal("upload-test.bin 100%", _b.Script("return document.querySelector('#fu span').textContent;"));
			Assert.True(_b.SamePage);
		}
	}

	/// <summary>
	/// FileUpload without JavaScript (Site/Upload/Plain.aspx): multipart posts of the page's form.
	/// </summary>
	[Collection("Host")]
	public class UploadHostTests
	{
		/// <summary>
		/// The host fixture shared by the "Host" collection; these tests use no browser.
		/// </summary>
		readonly HostFixture _host;

		public UploadHostTests(HostFixture host) { _host = host; }

		/// <summary>
		/// Uppercase hex bytes joined by dashes, as BitConverter.ToString gives, for example 0A-1B;
		/// page and test compare the same form.
		/// </summary>
		internal static string Md5(byte[] bytes) => BitConverter.ToString(MD5.Create().ComputeHash(bytes));

		/// <summary>
		/// With no file name, Send makes a plain GET. Otherwise it builds a multipart POST with the
		/// file part fu, the field txt set to "field" and btnSend set to "Send", as a click would.
		/// The cookie string is sent as the raw header.
		/// </summary>
		string Send(string cookie, string fileName = null, byte[] content = null)
		{
			var request = (HttpWebRequest)WebRequest.Create(_host.Root + "Upload/Plain.aspx");
			if (cookie != null)
				request.Headers["Cookie"] = cookie;
			if (fileName != null)
			{
				request.Method = "POST";
				request.ContentType = "multipart/form-data; boundary=B";
				// The file name goes in as it stands, so an empty name gives filename="", which
				// the server reports as no file. The part has no Content-Type header.
				var body = Encoding.UTF8.GetBytes("--B\r\nContent-Disposition: form-data; name=\"fu\"; filename=\"" + fileName + "\"\r\n\r\n")
					.Concat(content)
					.Concat(Encoding.UTF8.GetBytes("\r\n--B\r\nContent-Disposition: form-data; name=\"txt\"\r\n\r\nfield\r\n"
						+ "--B\r\nContent-Disposition: form-data; name=\"btnSend\"\r\n\r\nSend\r\n--B--\r\n")).ToArray();
				using (var s = request.GetRequestStream())
					s.Write(body, 0, body.Length);
			}
			// GetResponse throws WebException on an error status, so a failing page fails the
			// test.
			using (var response = request.GetResponse())
			using (var r = new StreamReader(response.GetResponseStream()))
				return r.ReadToEnd();
		}

		[Fact]
		public void PlainInputPostsTheFileWithTheOtherFields()
		{
			// a first view without the JS cookie gets the plain input, also from a page that served a view with it
			Send("JS=2");
			// Without a cookie, the GET must get the multipart form and the bare file input.
			var page = Send(null);
			Assert.Contains("enctype=\"multipart/form-data\"", page);
			Assert.Contains("<span id=\"fu\" name=\"fu\" AppRootUrl=\"/\"><input name=\"fu\" type=\"file\" /></span>", page);
			// 768 bytes, three runs of 0 to 255.
			var content = Enumerable.Range(0, 768).Select(i => (byte)i).ToArray();
			Assert.Contains("<label id=\"lblResult\">a.txt:768:" + Md5(content) + ":field</label>", Send("JS=0", "a.txt", content));
		}

		[Fact]
		public void PostWithoutAFileLeavesValueEmpty()
		{
			// An empty file name with no bytes shows "none" in place of the file details.
			Assert.Contains("<label id=\"lblResult\">none:field</label>", Send("JS=0", "", new byte[0]));
		}

		[Fact]
		public void RegexValidatorRejectsAFileNameThatDoesNotMatch()
		{
			// The name fails the validator's pattern, so the result label stays empty and the
			// validator's message shows.
			var page = Send("JS=0", "a.exe", new byte[] { 77, 90 });
			Assert.Contains("<label id=\"lblResult\"></label>", page);
			Assert.Contains("<span id=\"valName\" style=\"color:red;visibility:;\">not a text file</span>", page);
		}
	}
}
