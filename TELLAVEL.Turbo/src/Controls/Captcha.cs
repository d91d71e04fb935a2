/*
 * A captcha input whose boolean Value says whether the posted key was correct. When rendered, it
 * copies any ImageSize, KeyLength and CharRanges set on the control into Settings. It then asks
 * CaptchaManager for a settings key and renders an image from TurboCaptcha.axd with that key, a
 * "New code" link and a text box. On postback the text box value, named by UniqueID, arrives
 * through SerializedValue and is checked by CaptchaManager against the client's IP address.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using TELLAVEL.DotNetUtils;
using TELLAVEL.Turbo.Design;
using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo.Controls
{
	[ParseChildren(true)]
	[PersistChildren(false)]
	public class Captcha : BaseComplexValueControl<bool>
	{
		private CaptchaSettings _settings;
		private List<Range<char>> _charRanges = new List<Range<char>>();
		public Captcha()
			: base()
		{
			_settings = new CaptchaSettings();
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override bool Value
		{
			get { return base.Value; }
			set { base.Value = value; }
		}
		public CaptchaSettings Settings { get { return _settings; } }
		public Size ImageSize { get; set; }
		/// <summary>
		/// The setter copies the given items into the existing list with Assign rather than
		/// replacing the list.
		/// </summary>
		public IList<Range<char>> CharRanges { get { return _charRanges; } set { _charRanges.Assign(value); } }
		public int KeyLength { get; set; }
		/// <summary>
		/// The getter gives "true" or "false". Setting it validates the posted key for the
		/// request's UserHostAddress, which IPAddress.Parse must accept, and stores the result in
		/// Value.
		/// </summary>
		protected internal override string SerializedValue { get { return Value.ToString().ToLower(); } set { Value = CaptchaManager.Validate(IPAddress.Parse(Page.Request.UserHostAddress), value); } }
		protected override void OnInit(System.EventArgs e)
		{
			base.OnInit(e);
			if (!this.get_IsDesignMode())
			{
				Page.Load += new System.EventHandler(Page_Load);
			}
		}
		void Page_Load(object sender, System.EventArgs e)
		{
		}
		protected internal override void RegisterIncludes(IncludeCollection includes)
		{
			base.RegisterIncludes(includes);
			includes.Add(Script.Events_Cancel);
			includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Captcha.js", typeof(Captcha)));
			includes.Add(new StyleResourceInclude("TELLAVEL.Turbo.Res.CSS.Captcha.css", typeof(Captcha)));
		}
		protected override void RenderContents(HtmlTextWriter writer)
		{
			// The control's own size, key length and characters, where set, go into Settings.
			if (!ImageSize.IsEmpty) Settings.ImageSize = ImageSize;
			if (KeyLength > 0) Settings.KeyLength = KeyLength;
			if (CharRanges.Count > 0) Settings.CharRanges = CharRanges;
			// The key is computed after the copying above, so the image URL reflects the final
			// settings.
			var hash = CaptchaManager.GetSettingsKey(Settings);
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "captcha");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);
			// The suffixes _I (image), _R (new-code link) and _K (key box) give the client script
			// distinct element ids under ClientID.
			writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_I");
			writer.AddAttribute(HtmlTextWriterAttribute.Src, string.Format("TurboCaptcha.axd?s={0}", hash));
			writer.RenderBeginTag(HtmlTextWriterTag.Img);
			writer.RenderEndTag();
			writer.RenderBeginTag(HtmlTextWriterTag.Br);
			writer.RenderEndTag();
			writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_R");
			writer.AddAttribute(HtmlTextWriterAttribute.Href, "");
			writer.RenderBeginTag(HtmlTextWriterTag.A);
			writer.Write("New code");
			writer.RenderEndTag();
			writer.RenderBeginTag(HtmlTextWriterTag.Br);
			writer.RenderEndTag();
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
			writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_K");
			// The box is named by UniqueID so its posted value is matched back to this control.
			writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();
			writer.RenderEndTag();
		}
	}
}
