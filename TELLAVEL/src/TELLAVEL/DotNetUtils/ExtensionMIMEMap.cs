/*
 * Builds two lookup tables, extension to MIME type and MIME type to extension, once in the static
 * constructor from pipe-separated lines, then serves lookups by exact key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TELLAVEL.DotNetUtils.Other;

namespace TELLAVEL.DotNetUtils
{
	public static class ExtensionMIMEMap
	{
		static Dictionary<string, string> _extensionToMime;
		static Dictionary<string, string> _mimeToExtension;

		public static string GetMime(string extension)
		{
			// An unknown key throws KeyNotFoundException.
			return _extensionToMime[extension];
		}

		public static string GetExtension(string mime)
		{
			return _mimeToExtension[mime];
		}

		static void AddMapping(string extension, string mime)
		{
			_extensionToMime[extension] = mime;
			// Later lines overwrite earlier ones, so when several extensions share one MIME type,
			// the last one read wins.
			_mimeToExtension[mime] = extension;
		}

		static ExtensionMIMEMap()
		{
			_extensionToMime = new Dictionary<string, string>();
			_mimeToExtension = new Dictionary<string, string>();

			using(TextReader tr = new StringReader(ExtensionsMIMEs.Mappings))
			{
				string line;
				// Reading stops at the first empty line or at the end of the text.
				while(!string.IsNullOrEmpty(line = tr.ReadLine()))
				{
					var vals = line.Split('|');
					AddMapping(vals[0], vals[1]);
				}
			}
		}
	}
}
