/*
 * An embedded script include, served through TurboResource.axd under its resource name. Its parser
 * finds `.src` or `.href` assignments whose double-quoted value starts with "..". For example,
 * `img.src = "../img/a.png";` gives the span `"../img/a.png"` to replace and the path
 * `../img/a.png`. BaseResourceInclude then rewrites these into resource URLs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using TELLAVEL.Web.Utils;
using System.Web;
using System.Text.RegularExpressions;
using TELLAVEL.DotNetUtils;

namespace TELLAVEL.Turbo.Controls
{
	public class ScriptResourceInclude : BaseResourceInclude, IScriptInclude
	{
		static readonly Regex _rgxUrls = new Regex(
				RegexHelper.Text(".") +
				RegexHelper.ZeroOrMore(@"\s") +
				RegexHelper.Group(RegexHelper.OR(RegexHelper.Text("src"), RegexHelper.Text("href"))) +
				RegexHelper.ZeroOrMore(@"\s") +
				RegexHelper.Text("=") +
				RegexHelper.ZeroOrMore(@"\s") +
				RegexHelper.Group("\"" + RegexHelper.Group(RegexHelper.Text("..") + RegexHelper.OneOrMore(@"[^""]"), "Value") + "\"", "Replaced") +
				RegexHelper.ZeroOrMore(@"\s") +
				RegexHelper.Text(";")
			);
		public ScriptResourceInclude(string resource, Type type)
		{
			Type = type;
			Resource = resource;
		}
		public override IncludeType IncludeType
		{
			get { return IncludeType.Script; }
		}
		public override string GetClientUrl()
		{
			return TPage.DoResolveUrl(string.Format("~/TurboResource.axd?r={0}", Resource));
		}

		protected override IEnumerable<Tuple<StringPosition, StringPosition>> ResolveResourceReferences_Parse(string content)
		{
			// Item1 is the "Replaced" group, including the quotes. Item2 is the "Value" group, the
			// bare path.
			return from Match m in _rgxUrls.Matches(content)
				   select new Tuple<StringPosition, StringPosition>(m.Groups["Replaced"], m.Groups["Value"]);
		}
	}
}
