/*
 * Renders an img element whose src comes from the Src view-state property, with an optional alt
 * attribute. ResolveSrc turns the "~ti/" prefix into the current theme's Images folder and
 * resolves the URL through the page. That resolved URL is used both for the rendered attribute and
 * for the value serialized to the client. Client properties combine the base display-control set
 * with ImageControlCommon's, and a client script is registered as an include.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using TELLAVEL.Turbo.Design;
using TELLAVEL.Web.Utils;
using WebControl = System.Web.UI.WebControls.WebControl;

namespace TELLAVEL.Turbo.Controls {

	public class Image : BaseSimpleValueControl, IImageControl {
		protected static Properties _clientProperties = TControl.Define(BaseValueDisplayControl._clientProperties, new IEnumerable<BasePropertyDefinition>[] { ImageControlCommon.Properties });
		/// <summary>
		/// Null or empty input gives null. Without a current Page handler the URL is returned
		/// unchanged. Example: "~ti/logo.png" with theme "Blue" becomes
		/// "~/App_Themes/Blue/Images/logo.png", which ResolveUrl then maps. Replace affects every
		/// "~ti/" in the string.
		/// </summary>
		public static string ResolveSrc(string url) {
			if (string.IsNullOrEmpty(url)) return null;
			if (HttpContext.Current == null || !(HttpContext.Current.Handler is System.Web.UI.Page)) return url;
			return ((System.Web.UI.Page)HttpContext.Current.Handler).ResolveUrl(url.Replace(@"~ti/", $"~/App_Themes/{((System.Web.UI.Page)HttpContext.Current.Handler).Theme}/Images/"));
		}
		public Image() {
			// Matches the DefaultValue attribute on Tag.
			Tag = HtmlTextWriterTag.Img;
		}

		public override Turbo.Properties ClientProperties { get { return _clientProperties; } }

		[DefaultValue(HtmlTextWriterTag.Img)]
		public override HtmlTextWriterTag Tag { get { return base.Tag; } set { base.Tag = value; } }
		[Editor("System.Web.UI.Design.ImageUrlEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
		[UrlProperty]
		public string Src { get { return GetProperty<string>("Src"); } set { ViewState["Src"] = value; } }
		public string Alt { get { return GetProperty<string>("Alt"); } set { ViewState["Alt"] = value; } }
		/// <summary>
		/// A non-string, non-null value makes the cast throw InvalidCastException.
		/// </summary>
		public override object GenericValue { get { return Src; } set { Src = (string)value; } }
		/// <summary>
		/// The client receives the resolved URL, while a posted value is stored in Src as it
		/// arrives.
		/// </summary>
		protected internal sealed override string SerializedValue { get { return ResolveSrc(Src); } set { Src = value; } }
		protected internal override void RegisterIncludes(IncludeCollection includes) {
			base.RegisterIncludes(includes);
			includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Simple.ImageControl.js", typeof(Image)));
		}

		protected sealed override void AddValueAttributes(HtmlTextWriter writer) {
			writer.AddAttribute(HtmlTextWriterAttribute.Src, ResolveSrc(Src));
		}

		protected override void AddAttributesToRender(HtmlTextWriter writer) {
			// The alt attribute is left out entirely when Alt is empty.
			if (!string.IsNullOrEmpty(Alt)) writer.AddAttribute(HtmlTextWriterAttribute.Alt, Alt);
			base.AddAttributesToRender(writer);
		}

	}
}
