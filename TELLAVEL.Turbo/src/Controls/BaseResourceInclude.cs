/*
 * Base for includes whose text is an embedded manifest resource of Type's assembly. Content is
 * loaded on first read. The loaded text has any leading UTF-8 byte-order mark stripped. Relative
 * references found by the subclass parser are then rewritten to TurboResource.axd URLs. The result
 * is cached both in the instance and in the ASP.NET cache. Equality and hashing go by Resource
 * alone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Collections;
using System.IO;
using TELLAVEL.Web.Utils;
using System.Web;
using TELLAVEL.DotNetUtils;

namespace TELLAVEL.Turbo.Controls
{
	public abstract class BaseResourceInclude : BaseInclude
	{
		/// <summary>
		/// The byte-order-mark prefix that GetTextFromStream skips.
		/// </summary>
		private static readonly byte[] _UTF8BOM = new byte[] { 0xEF, 0xBB, 0xBF };
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Type Type { get; set; }
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Resource { get; set; }
		private string _content;
		public override string Content
		{
			get
			{
				// The first read loads the text and later reads reuse it. A null result (no Type)
				// is not stored, so it is computed again on each read.
				if (_content == null)
				{
					_content = DoGetContent();
				}
				return _content;
			}
		}

		protected abstract IEnumerable<Tuple<StringPosition, StringPosition>> ResolveResourceReferences_Parse(string content);

		/// <summary>
		/// Type is not part of the hash, matching Equals.
		/// </summary>
		public override int GetHashCode()
		{
			if (Resource != null)
			{
				return Resource.GetHashCode();
			}
			return 0;
		}
		public override bool Equals(BaseInclude that)
		{
			var b = that as BaseResourceInclude;
			if (b == null)
			{
				return false;
			}
			return Equals(b);
		}
		public bool Equals(BaseResourceInclude that)
		{
			if (that == null)
			{
				return false;
			}
			// Two includes with the same Resource are equal even when their Type differs.
			return string.Equals(Resource, that.Resource);
		}

		internal static string GetTextFromStream(Stream stream)
		{
			// Streams no longer than the prefix are not checked and are read whole from their
			// current position.
			if (stream.Length > _UTF8BOM.Length)
			{
				var bom = new byte[_UTF8BOM.Length];
				stream.Read(bom, 0, _UTF8BOM.Length);
				// The prefix is consumed only when it matches. Otherwise the stream is rewound so
				// the first bytes are kept.
				if (!_UTF8BOM.SequenceEqual(bom))
				{
					stream.Seek(0, SeekOrigin.Begin);
				}
			}

			var buffer = new byte[stream.Length - stream.Position];
			stream.Read(buffer, 0, buffer.Length);

			return Encoding.UTF8.GetString(buffer);
		}
		protected virtual string DoGetContent()
		{
			if (Type != null)
			{
				const string cacheKeyPrefix = "TELLAVEL.Turbo.BaseResourceInclude.";
				// The key joins the assembly full name and the resource name, so equal names in
				// different assemblies do not collide.
				var key = cacheKeyPrefix + Type.Assembly.FullName + Resource;
				// Read once, so an entry evicted after the check cannot make the result null.
				var jsContent = (string)HttpContext.Current.Cache[key];
				if (jsContent == null)
				{
					using (var s = Type.Assembly.GetManifestResourceStream(Resource))
					{
						if (s != null)
						{
							jsContent = GetTextFromStream(s);
							s.Close();
						}
						else
						{
							throw new InvalidOperationException("Resource '" + Resource + "' failed to load.");
						}
					}
					// The cache holds text with its references already rewritten, so a cache hit
					// skips both loading and rewriting.
					jsContent = ResolveResourceReferences(jsContent);
					HttpContext.Current.Cache[key] = jsContent;
				}
				return jsContent;
			}
			return null;
		}
		internal string ResolveResourceReferences(string content)
		{
			var parsedMatches = ResolveResourceReferences_Parse(content);
			if (parsedMatches.Any())
			{
				// Example: "TELLAVEL.Turbo.Res.JS.Captcha.js" loses its last segment, has dots
				// turned into slashes and then its last part dropped, leaving the directory
				// TELLAVEL/Turbo/Res/JS.
				var dirName = Path.GetDirectoryName(Resource.Substring(0, Resource.LastIndexOf(".")).Replace(".", "/"));
				var replaces = new List<Tuple<StringPosition, string>>();
				foreach (var m in parsedMatches)
				{
					var path = content.Substring(m.Item2);
					var sDir = dirName;
					// Each leading "../" drops one directory. For example, "../CSS/x.png" from the
					// JS directory becomes the resource TELLAVEL.Turbo.Res.CSS.x.png.
					while (path.StartsWith("../"))
					{
						path = path.Substring("../".Length);
						sDir = Path.GetDirectoryName(sDir);
					}
					// Path.GetDirectoryName can return backslashes, so they are normalised before
					// the slashes become dots.
					var resourceName = (sDir.Replace("\\", "/") + "/" + path)
						.Replace("/", ".");

					// The replacement is single-quoted and takes the place of the whole matched
					// span from Item1.
					var newValue = String.Format("'{0}TurboResource.axd?r={1}'",
						VirtualPathUtility.ToAbsolute("~/"), resourceName);
					replaces.Add(new Tuple<StringPosition, string>(m.Item1, newValue));
				}
				return content.ReplaceCustom(replaces);
			}
			return content;
		}
	}
}
