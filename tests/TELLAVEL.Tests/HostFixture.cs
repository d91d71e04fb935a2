/*
 * Runs the example site for one test collection. It builds a temporary copy of the example with
 * the tests' Site pages and some page variants, launches the start script on a port, and polls
 * until Default.aspx answers. Get and Request then send plain GETs or form POSTs to the site.
 * Dispose stops the server and deletes the copy.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using Xunit;

namespace TELLAVEL.Tests
{
	/// <summary>
	/// Serves the example site with the tests' own pages beside it, through the README's start
	/// script (fastcgi-mono-server4 behind nginx on 127.0.0.1), for the tests of one collection.
	/// </summary>
	public class HostFixture : IDisposable
	{
		readonly Process _server;
		readonly string _site;
		public readonly string Root;

		public HostFixture() : this(18080) { }

		internal HostFixture(int port)
		{
			Root = "http://127.0.0.1:" + port + "/";
			// The repository root lies five folders above the test assembly.
			var repo = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(HostFixture).Assembly.Location), "../../../../.."));
			_site = Path.Combine(Path.GetTempPath(), "turbo-test-site-" + Guid.NewGuid().ToString("N"));
			Copy(Path.Combine(repo, "example"), _site);
			// Copied second, the tests' pages overwrite example files at the same path.
			Copy(Path.Combine(repo, "tests/TELLAVEL.Tests/Site"), _site);
			// the same pages under a folder whose web.config sets the pages section, and with page properties over it
			foreach (var folderPage in new[] { "Optimized/Default", "Combined/Scripts" })
			{
				var text = File.ReadAllText(Path.Combine(_site, Path.GetFileName(folderPage) + ".aspx"));
				File.WriteAllText(Path.Combine(_site, folderPage + ".aspx"), text);
				// The PageSetting copy turns OptimizeIDs and CombineScripts off on the page
				// itself, over the folder's settings.
				File.WriteAllText(Path.Combine(_site, folderPage + "PageSetting.aspx"),
					text.Replace("Inherits=\"TELLAVEL.Turbo.TPage\"", "Inherits=\"TELLAVEL.Turbo.TPage\" OptimizeIDs=\"false\" CombineScripts=\"false\""));
			}
			File.Copy(Path.Combine(_site, "Client.aspx"), Path.Combine(_site, "Scripted/Client.aspx"));
			File.Copy(Path.Combine(_site, "Validators/Required.aspx"), Path.Combine(_site, "AllSettings/Required.aspx"));
			var psi = new ProcessStartInfo("bash", Path.Combine(repo, "start-example.sh") + " " + port) { UseShellExecute = false };
			psi.EnvironmentVariables["TURBO_SITE"] = _site;
			psi.EnvironmentVariables["TURBO_NO_BUILD"] = "1";
			_server = Process.Start(psi);
			// This allows up to 120 one-second waits. A refused connection makes Get return 0, so
			// polling goes on. After the last try the constructor returns whether or not the site
			// is up.
			for (var i = 0; i < 120 && Get("Default.aspx", out _) != 200; i++)
				Thread.Sleep(1000);
		}

		static void Copy(string from, string to)
		{
			// Files under a bin folder are skipped; the "/" match assumes Unix paths.
			foreach (var f in Directory.GetFiles(from, "*", SearchOption.AllDirectories).Where(f => !f.Contains("/bin/")))
			{
				// Adding one to the length also drops the separator after the source root.
				var target = Path.Combine(to, f.Substring(from.Length + 1));
				Directory.CreateDirectory(Path.GetDirectoryName(target));
				File.Copy(f, target, true);
			}
		}

		public int Get(string path, out string body, string post = null) => Request(path, post, out body, out _);

		public int Request(string path, string post, out string body, out string contentType)
		{
			var request = (HttpWebRequest)WebRequest.Create(Root + path);
			request.Timeout = 120000;
			// Redirects are not followed, so tests see the raw status and body.
			request.AllowAutoRedirect = false;
			if (post != null)
			{
				request.Method = "POST";
				request.ContentType = "application/x-www-form-urlencoded";
				using (var w = new StreamWriter(request.GetRequestStream()))
					w.Write(post);
			}
			HttpWebResponse response;
			try { response = (HttpWebResponse)request.GetResponse(); }
			catch (WebException e) when (e.Response != null) { response = (HttpWebResponse)e.Response; }
			catch (WebException) { body = null; contentType = null; return 0; }
			using (response)
			using (var r = new StreamReader(response.GetResponseStream()))
			{
				body = r.ReadToEnd();
				contentType = response.ContentType;
				return (int)response.StatusCode;
			}
		}

		public void Dispose()
		{
			// kill stops the script's process by id. The wait is capped at 30 seconds before the
			// copy is deleted.
			Process.Start("kill", _server.Id.ToString()).WaitForExit();
			_server.WaitForExit(30000);
			Directory.Delete(_site, true);
		}
	}

	/// <summary>
	/// Every class marked [Collection("Host")] shares one fixture and so one server.
	/// </summary>
	[CollectionDefinition("Host")]
	public class HostCollection : ICollectionFixture<HostFixture> { }
}
