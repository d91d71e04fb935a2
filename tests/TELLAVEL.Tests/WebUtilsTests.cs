/*
 * Tests the web utilities: URL helpers, header parsing, forms authentication within one request,
 * cache clearing, and control-tree search and traversal. EnsureHosted prepares the app domain with
 * a temporary application folder whose web.config selects Forms authentication. NewRequest
 * installs a fresh context for a request to /a.aspx. Tree builds one fixed control tree that the
 * two traversal tests share.
 */
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using TELLAVEL.Web.Utils;
using Xunit;
using FA = TELLAVEL.Web.Utils.FormsAuthentication;

public class WebUtilsTests
{
	/// <summary>
	/// A panel that is also a naming container, so it limits FindControlGlobal's reach.
	/// </summary>
	class NC : Panel, INamingContainer { }

	/// <summary>
	/// Runs before anything reads ASP.NET's configuration in this process (a page does too).
	/// </summary>
	public static void EnsureHosted()
	{
		// what Mono's host sets in the app domain: without it WebConfigurationManager reads no web.config
		System.AppDomain.CurrentDomain.SetData(".:!MonoAspNetHostedApp!:.", "yes");
		// The same temporary folder is reused on every run; CreateDirectory succeeds if it already
		// exists, and web.config is overwritten.
		var app = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "tellavel-tests-app")).FullName;
		File.WriteAllText(Path.Combine(app, "web.config"), "<configuration><system.web><authentication mode=\"Forms\"/></system.web></configuration>");
		System.AppDomain.CurrentDomain.SetData(".appPath", app);
		System.AppDomain.CurrentDomain.SetData(".appVPath", "/");
	}

	/// <summary>
	/// Each call replaces the current context; nothing clears it afterwards.
	/// </summary>
	static void NewRequest() { HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/a.aspx", "x=1"), new HttpResponse(new StringWriter())); }

	[Fact]
	public void UrlHelper_EnsuresParameterAndStripsDefaultPage()
	{
		// An existing parameter is replaced in place, and the fragment stays at the end.
		Assert.Equal("/p.aspx?a=1&b=9#f", UrlHelper.EnsureParameter("/p.aspx?a=1&b=2#f", "b", "9"));
		Assert.Equal("/p.aspx?a=1&b=9", UrlHelper.EnsureParameter("/p.aspx?a=1", "b", "9"));
		Assert.Equal("/p.aspx?b=9", UrlHelper.EnsureParameter("/p.aspx", "b", "9"));
		// the name is matched literally: "a.b" does not match "axb"
		Assert.Equal("/p?axb=1&a.b=2", UrlHelper.EnsureParameter("/p?axb=1", "a.b", "2"));
		// Only the default page name is removed; the trailing slash stays.
		Assert.Equal("/a/", UrlHelper.EnsureNoDefaultPage("/a/Default.aspx"));
		Assert.Equal("/a/page.aspx", UrlHelper.EnsureNoDefaultPage("/a/page.aspx"));
		Assert.Equal("/a?x=1", UrlHelper.CreatePathAndQuery("/a", "x=1"));
		// An empty query adds no "?".
		Assert.Equal("/a", UrlHelper.CreatePathAndQuery("/a", ""));
	}

	[Fact]
	public void Header_CompleteValueWithoutAttributesIsTheValue()
	{
		Assert.Equal("text/plain", Header.FromString("Content-Type: text/plain").CompleteValue);
	}

	[Fact]
	public void FormsAuthentication_SignInAndOutWithinOneRequest()
	{
		NewRequest();
		Assert.False(FA.IsAuthenticated);
		// The sign-in is visible within the same request, and the forms cookie is added to the
		// response.
		FA.SetAuthCookie("bob", false);
		Assert.True(FA.IsAuthenticated);
		Assert.Equal("bob", FA.UserName);
		Assert.True(Authentication.IsAuthenticated);
		Assert.Equal("bob", Authentication.UserName);
		Assert.NotNull(HttpContext.Current.Response.Cookies[System.Web.Security.FormsAuthentication.FormsCookieName]);
		// SignOut takes effect at once: the user name becomes null.
		FA.SignOut();
		Assert.False(FA.IsAuthenticated);
		Assert.Null(FA.UserName);
		Assert.False(Authentication.IsAuthenticated);
	}

	[Fact]
	public void Cache_Clear_RemovesAllEntries()
	{
		HttpRuntime.Cache.Insert("k1", 1);
		HttpRuntime.Cache.Insert("k2", 2);
		HttpRuntime.Cache.Clear();
		// Count must reach zero, so entries inserted anywhere else in the process are removed too.
		Assert.Equal(0, HttpRuntime.Cache.Count);
	}

	/// <summary>
	/// The resulting tree is page → A (A1), N (N1), B, where N is the naming container.
	/// </summary>
	static Page Tree(out NC nc)
	{
		var page = new Page();
		var a = new Panel { ID = "A" };
		a.Controls.Add(new Label { ID = "A1" });
		nc = new NC { ID = "N" };
		nc.Controls.Add(new Label { ID = "N1" });
		page.Controls.Add(a);
		page.Controls.Add(nc);
		page.Controls.Add(new Label { ID = "B" });
		return page;
	}

	[Fact]
	public void ControlExtensions_FindAndWalkTheTree()
	{
		NC nc;
		var page = Tree(out nc);
		var n1 = nc.Controls[0];
		// from inside a naming container the page level is reached; a control in another container is not
		Assert.Equal("B", n1.FindControlGlobal("B").ID);
		// Starting from the page, N1 is not found because it sits inside N.
		Assert.Null(page.FindControlGlobal("N1"));
		// FindControlRecursive descends into naming containers.
		Assert.Same(n1, page.FindControlRecursive("N1"));
		Assert.Same(nc, n1.GetAscendant<NC>());
		// Panel A has no NC ancestor, so the result is null.
		Assert.Null(page.Controls[0].GetAscendant<NC>());
		var seen = new List<string>();
		page.ForEachRecursive((Control c) => seen.Add(c.ID));
		// The walk is depth-first, each parent before its children.
		Assert.Equal(new[] { "A", "A1", "N", "N1", "B" }, seen);
	}

	[Fact]
	public void ForEachRecursive_RecursiveResult_SkipsSubTreeAndStops()
	{
		NC nc;
		var page = Tree(out nc);
		var seen = new List<string>();
		// IgnoreSubTree skips N's child N1 but the walk goes on to B; the result is false because
		// nothing stopped it.
		Assert.False(page.ForEachRecursive((Control c) => { seen.Add(c.ID); return c is NC ? RecursiveResult.IgnoreSubTree : RecursiveResult.Continue; }));
		Assert.Equal(new[] { "A", "A1", "N", "B" }, seen);
		seen.Clear();
		// Stop ends the walk immediately after A1 and makes the result true.
		Assert.True(page.ForEachRecursive((Control c) => { seen.Add(c.ID); return c.ID == "A1" ? RecursiveResult.Stop : RecursiveResult.Continue; }));
		Assert.Equal(new[] { "A", "A1" }, seen);
	}
}
