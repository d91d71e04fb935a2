using System;
using System.Linq;
using System.Web.UI;
using System.Text.RegularExpressions;
using TELLAVEL.DotNetUtils;
using System.Collections.Generic;

namespace TELLAVEL.Turbo.Controls
{
	/// <summary>
	/// Implements an external style (css) resource include.
	/// </summary>
	public class StyleResourceInclude : BaseResourceInclude, IStyleInclude
	{
		/// <summary>
		/// Matches url( 'x' ) or url(x): "Value" is the inner path and "Replaced" is the whole
		/// argument, quotes included and the spaces around it left out.
		/// </summary>
		private static readonly Regex _rgxUrls = new Regex(
			RegexHelper.Text("url") + RegexHelper.ZeroOrMore(@"\s") + RegexHelper.Text("(") + RegexHelper.ZeroOrMore(@"\s") +
			RegexHelper.Group(
			RegexHelper.OR(
			"'" + RegexHelper.Group(RegexHelper.OneOrMore("[^']"), "Value") + "'",
			RegexHelper.Group(RegexHelper.OneOrMore("[^)]"), "Value")
			), "Replaced")
			+ RegexHelper.ZeroOrMore(@"\s") + RegexHelper.Text(")")
			);

		/// <summary>
		/// Constructor.
		/// </summary>
		public StyleResourceInclude(string resource, Type type)
		{
			Type = type;
			Resource = resource;
		}

		/// <summary>
		/// Gets <see cref="IncludeType"/>.
		/// </summary>
		public override IncludeType IncludeType
		{get {return IncludeType.Style;}}

		/// <summary>
		/// Gets the URL to use for client includes.
		/// </summary>
		public override string GetClientUrl()
		{
			// The resource name is put into the query without encoding, and ResourceHandler reads
			// it back through "r".
			return TPage.DoResolveUrl(string.Format("~/TurboResource.axd?r={0}", Resource));
		}

		/// <summary>
		/// Performs parsing of text, returning a nested collection of <c>&lt;k, v/&gt;</c> pairs.
		/// </summary>
		/// <param name="content">Content to parse.
		/// Returns a nested collection of <c>&lt;k, v&gt;</c> pairs
		/// where <c>k</c> = {Resource string, Where} and <c>v</c> = {Start, Length}.
		/// </param>
		protected override IEnumerable<Tuple<StringPosition, StringPosition>> ResolveResourceReferences_Parse(string content)
		{
			// Each tuple pairs the span to replace with the span holding the resource name; for
			// url('a.png') these are 'a.png' with its quotes, and a.png.
			return _rgxUrls.Matches(content).Cast<Match>().Select(m => new Tuple<StringPosition, StringPosition>((StringPosition)m.Groups["Replaced"], (StringPosition)m.Groups["Value"]));
		}
	}
}
