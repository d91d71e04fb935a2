/*
 * Maps browser capabilities to a BrowserType. IE splits by major version into 6, 7, or IE8OrLater,
 * and that last value also covers any version below 6. Firefox maps directly, and every other
 * browser maps to Other.
 */
using System.Web;

namespace TELLAVEL.Turbo
{
	public static class _HttpBrowserCapabilities_Extensions
	{
		public static BrowserType GetBrowserType(this HttpBrowserCapabilities This)
		{
			switch (This.Browser)
			{
				case "IE":
					switch (This.MajorVersion)
					{
						case 6: return BrowserType.IE6;
						case 7: return BrowserType.IE7;
						default: return BrowserType.IE8OrLater;
					}

				case "Firefox":
					return BrowserType.Firefox;

				default:
					return BrowserType.Other;
			}
		}
	}
}
