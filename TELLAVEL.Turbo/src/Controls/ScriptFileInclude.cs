/*
 * Include that points to a script file. Src is given a script URL editor. GetClientUrl resolves
 * Src directly, unless both page-wide script optimisation and this include's Optimize are on; in
 * that case it serves transformed content through the TurboResource.axd handler.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Web;
using TELLAVEL.Turbo.Design;
using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo.Controls
{
	public class ScriptFileInclude : BaseFileInclude, IScriptInclude
	{
		public ScriptFileInclude()
		{ }

		[Editor(typeof(ScriptUrlEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public override string Src
		{
			get
			{
				return base.Src;
			}
			set
			{
				base.Src = value;
			}
		}

		public override IncludeType IncludeType
		{
			get
			{
				return TELLAVEL.Turbo.IncludeType.Script;
			}
		}

		public override string GetClientUrl()
		{
			// Requires a current TPage, which is read here without a null check.
			if (TPage.Current.OptimizeScripts && this.Optimize)
			{
				string content = this.Content;
				// The transformed content is stored as combined content under c.Key; the URL
				// carries that key plus the URL-encoded Src as filename.
				content = TPage.Current.JSObfuscator.Obfuscate(content, TPage.Current.OptimizeScripts);
				CombinedContent c = CombinedContent.Get(content, "text/javascript");
				return TPage.DoResolveUrl(string.Format("~/TurboResource.axd?k={0}&filename={1}", c.Key, HttpUtility.UrlEncode(this.Src)));
			}
			else
			{
				return TPage.DoResolveUrl(this.Src);
			}
		}
	}
}
