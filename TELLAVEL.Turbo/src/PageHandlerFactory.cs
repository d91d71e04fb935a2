using System;
using System.Web;
using System.Collections;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.Compilation;

namespace TELLAVEL.Turbo
{
	/// <summary>
	/// Implements pooled page handling
	/// </summary>
	public class PageHandlerFactory : IHttpHandlerFactory
	{
		/// <summary>
		/// Both keys address application-wide state, so every factory instance in the application
		/// shares one pool and one type cache.
		/// </summary>
		const string PagePoolKey = "TELLAVEL.Turbo.PageHandlerFactory.Pool";
		const string PageTypesKey = "TELLAVEL.Turbo.PageHandlerFactory.PageTypes";

		/// <summary>
		/// The context is stored on the instance and is later used by ReleaseHandler, so it follows
		/// the most recent GetHandler call.
		/// </summary>
		private HttpContext _context;

		/// <summary>
		/// Returns <see cref="Page"/> instance for specified url.
		/// </summary>
		public IHttpHandler GetHandler(HttpContext context, string requestType, string url, string pathTranslated)
		{
			// Saving context
			_context = context;

			// Lower-casing the url means pool and type-cache keys ignore case, so "/A.aspx" and
			// "/a.aspx" share entries.
			url = url.ToLower();
			Page p = GetPage(url);
			if(p == null)
				p = CreatePage(url);

			return p;
		}

		/// <summary>
		/// Erases a system reference to Page
		/// </summary>
		/// <param name="handler">Page instance</param>
		public void ReleaseHandler(IHttpHandler handler)
		{
			// Only TPage instances are pooled; other pages are left to be discarded.
			if (handler is TPage)
			{
				TPage h = (TPage)handler;
				// A page goes back to the pool only when it finished initialising, is reusable and
				// saw no error, so a failed page is never handed out again.
				if (h._initDone && h.IsReusable && !h._error)
				{
					string url = h._url;
					// The pool is keyed by the page's stored url plus the browser type of the
					// current request, matching the key GetPage uses.
					Stack<TPage> pool = EnsurePagesForUrlBrowserType(url, _context.Request.Browser.GetBrowserType());
					lock (pool)
						pool.Push(h);
				}
			}
		}

		/// <summary>
		/// Pool.
		/// </summary>
		private Dictionary<string, Dictionary<BrowserType, Stack<TPage>>> PagePool
		{
			get
			{
				// Checked again under the application's lock, so two first requests share one dictionary.
				if (_context.Application[PagePoolKey] == null)
				{
					_context.Application.Lock();
					if (_context.Application[PagePoolKey] == null)
						_context.Application[PagePoolKey] = new Dictionary<string, Dictionary<BrowserType, Stack<TPage>>>();
					_context.Application.UnLock();
				}
				return _context.Application[PagePoolKey] as Dictionary<string, Dictionary<BrowserType, Stack<TPage>>>;
			}
		}

		/// <summary>
		/// Page types cache.
		/// </summary>
		private Dictionary<string, Type> PageTypes
		{
			get
			{
				if (_context.Application[PageTypesKey] == null)
				{
					_context.Application.Lock();
					if (_context.Application[PageTypesKey] == null)
						_context.Application[PageTypesKey] = new Dictionary<string, Type>();
					_context.Application.UnLock();
				}
				return _context.Application[PageTypesKey] as Dictionary<string, Type>;
			}
		}

		/// <summary>
		/// Gets page type.
		/// </summary>
		private Type GetPageType(string url)
		{
			// Resolution and caching happen under one lock, so each url is compiled and stored
			// only once.
			lock (PageTypes)
			{
				if (!PageTypes.ContainsKey(url))
				{
					// A null compiled type turns into an ApplicationException that names the url.
					Type t = BuildManager.GetCompiledType(_context.Request.FilePath);
					if (t == null)
						throw new ApplicationException("Page " + url + " not found");

					PageTypes[url] = t;
				}

				return PageTypes[url];
			}
		}

		/// <summary>
		/// Checks if a page exists in the pool, and tries to get it.
		/// </summary>
		/// <param name="url">Page path.</param>
		/// <returns><see cref="Page"/> instance if one exists or <c>null</c>.</returns>
		private TPage GetPage(string url)
		{
			// If debugging is enabled, remove old pages.
			if (_context.IsDebuggingEnabled)
			{
				lock (PageTypes)
				{
					// With debugging on, a recompiled page has a new type; its pooled instances
					// and cached type are dropped so that old code is never reused.
					if (PageTypes.ContainsKey(url) && (!PageTypes[url].Equals(BuildManager.GetCompiledType(_context.Request.FilePath))))
					{
						Dictionary<BrowserType, Stack<TPage>> oldPages;
						if (PagePool.TryGetValue(url, out oldPages))
							oldPages.Clear();
						PageTypes.Remove(url);
					}
				}
			}

			// Pages are pooled per url and per browser type, since a rendered instance may depend
			// on the browser it was built for.
			Stack<TPage> pool = GetPagesForUrlBrowserType(url, _context.Request.Browser.GetBrowserType());
			if (pool != null)
				lock (pool)
					if (pool.Count > 0)
						return pool.Pop();

			return null;
		}

		/// <summary>
		/// Tries to get the pool for specified url/browsertype.
		/// </summary>
		private Stack<TPage> GetPagesForUrlBrowserType(string url, BrowserType browserType)
		{
			Dictionary<BrowserType, Stack<TPage>> file;
			// The outer dictionary and each inner one have their own locks, taken one after the
			// other, never nested.
			lock (PagePool)
				PagePool.TryGetValue(url, out file);
			if (file != null)
			{
				Stack<TPage> pool;
				lock (file)
					file.TryGetValue(browserType, out pool);
				return pool;
			}

			return null;
		}

		/// <summary>
		/// Ensures that a pool exists for specified url/browsertype.
		/// </summary>
		private Stack<TPage> EnsurePagesForUrlBrowserType(string url, BrowserType browserType)
		{
			Dictionary<BrowserType, Stack<TPage>> file;
			lock (PagePool)
			{
				// Creating the missing levels under their locks means concurrent releases for the
				// same key share one stack.
				if (!PagePool.TryGetValue(url, out file))
				{
					file = new Dictionary<BrowserType, Stack<TPage>>();
					PagePool.Add(url, file);
				}
			}

			Stack<TPage> pool;
			lock (file)
			{
				if (!file.TryGetValue(browserType, out pool))
				{
					pool = new Stack<TPage>();
					file.Add(browserType, pool);
				}
			}

			return pool;
		}

		/// <summary>
		/// Creates new Page
		/// </summary>
		private Page CreatePage(string url)
		{
			Type t = GetPageType(url);

			// The page needs a public parameterless constructor; the url is stored so that a
			// release can find the right pool.
			Page ret = (Page)Activator.CreateInstance(t);
			if (ret is TPage)
				((TPage)ret)._url = url;

			return ret;
		}
	}
}
