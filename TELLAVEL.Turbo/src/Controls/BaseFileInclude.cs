/*
 * Supplies an include's content by reading the file that Src maps to on the server. The text is
 * kept per instance in _content. It is also kept across requests in a dictionary held in the
 * ASP.NET application cache, keyed by physical path, and read again when the file's last write
 * time is newer. With debugging enabled the file is read on every access and neither cache is
 * filled. Equality and hashing go by Src, ignoring case.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;

namespace TELLAVEL.Turbo.Controls {
	public abstract class BaseFileInclude : BaseInclude {
		private const string CachedFileContentsKey = "TELLAVEL.Turbo.BaseFileInclude.CachedFileContents";
		private string _content;
		/// <summary>
		/// Creates the shared dictionary on first use. If the cache entry is evicted, a new empty
		/// dictionary is stored and files are read from disk again.
		/// </summary>
		private static Dictionary<string, CachedFileContent> CachedFileContents { get { if (HttpContext.Current.Cache[CachedFileContentsKey] == null) HttpContext.Current.Cache[CachedFileContentsKey] = new Dictionary<string, CachedFileContent>(); return (Dictionary<string, CachedFileContent>)HttpContext.Current.Cache[CachedFileContentsKey]; } }
		private class CachedFileContent {
			public DateTime LastWriteTime;
			public string Content;
			public CachedFileContent(DateTime lastWriteTime, string content) { LastWriteTime = lastWriteTime; Content = content; }
		}
		[UrlProperty]
		public virtual string Src { get; set; }
		public override string Content {
			get {
				if (_content == null) {
					string path = HttpContext.Current.Server.MapPath(Src);
					// Returns without setting _content, so every read in debug mode sees the
					// current file.
					if (HttpContext.Current.IsDebuggingEnabled) return File.ReadAllText(path);
					var lastWriteTime = File.GetLastWriteTime(path);
					// Re-read only when the file on disk is newer than the cached copy; the shared
					// dictionary is read and written under its own lock.
					var contents = CachedFileContents;
					lock (contents) {
						if (!contents.ContainsKey(path) || contents[path].LastWriteTime < lastWriteTime) contents[path] = new CachedFileContent(lastWriteTime, File.ReadAllText(path));
						// Once set, _content serves later reads from this instance without
						// checking the file's write time again.
						_content = contents[path].Content;
					}
				}
				return _content;
			}
		}
		/// <summary>
		/// A different include type becomes null through the cast, so the comparison returns false.
		/// </summary>
		public override bool Equals(BaseInclude that) { return Equals(that as BaseFileInclude); }
		public bool Equals(BaseFileInclude that) {
			if (that == null) return false;
			return string.Equals(Src, that.Src, StringComparison.CurrentCultureIgnoreCase);
		}
		public override int GetHashCode() {
			// Lower-casing keeps the hash consistent with the case-insensitive Equals. A null Src
			// hashes to 0.
			return Src?.ToLower().GetHashCode() ?? 0;
		}
	}

}
