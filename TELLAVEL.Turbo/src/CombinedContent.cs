using System.Collections.Generic;
using System.Text;
using TELLAVEL.DotNetUtils;

namespace TELLAVEL.Turbo
{
	/// <summary>
	/// Text that a page put together (its combined scripts or styles, its start-up script), kept
	/// under a key made from the text itself, so that ResourceHandler serves it as
	/// TurboResource.axd?k=key.
	/// </summary>
	public class CombinedContent
	{
		static readonly Dictionary<long, CombinedContent> _cachedContent = new Dictionary<long, CombinedContent>();

		CombinedContent(long key, string text, string contentType)
		{
			Key = key;
			Text = text;
			ContentType = contentType;
		}

		public long Key { get; private set; }
		public string Text { get; private set; }
		public string ContentType { get; private set; }

		public static Dictionary<long, CombinedContent> CachedContent
		{
			get { return _cachedContent; }
		}

		/// <summary>
		/// The same text and type always give the same key.
		/// </summary>
		public static CombinedContent Get(string text, string contentType)
		{
			long key = ((IHashGenerator<long>)new FNVHash64()).Hash(Encoding.UTF8.GetBytes(contentType + "\n" + text));
			lock (_cachedContent)
			{
				CombinedContent cc;
				if (!_cachedContent.TryGetValue(key, out cc))
					_cachedContent[key] = cc = new CombinedContent(key, text, contentType);
				return cc;
			}
		}
	}
}
