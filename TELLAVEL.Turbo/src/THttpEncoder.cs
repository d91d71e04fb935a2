/*
 * Attribute encoder that escapes only the double quote, the ampersand and the less-than sign, and
 * writes every other character unchanged.
 */
using System.IO;
using System.Web.UI;

namespace TELLAVEL.Turbo
{
	internal class THttpEncoder : System.Web.Util.HttpEncoder
	{
		protected override void HtmlAttributeEncode(string value, TextWriter output)
		{
			foreach (char c in value)
			{
				switch (c)
				{
					case '\"':
						output.Write("&quot;");
						break;

					case '&':
						output.Write("&amp;");
						break;

					case '<':
						output.Write("&lt;");
						break;

					default:
						output.Write(c);
						break;
				}
			}
		}
	}
}
