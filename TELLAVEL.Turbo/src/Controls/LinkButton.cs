/*
 * A button rendered as an anchor. It adds a server-side Href property to the base button's
 * properties, marked as not used by the client. The href attribute is written only while the
 * button is enabled. Text is written as the content, and in design mode the type name is shown
 * when there is no text.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo.Controls
{
	[ParseChildren(false)]
	[PersistChildren(true)]
	public class LinkButton : BaseButton
	{
		public LinkButton()
		{
			Tag = HtmlTextWriterTag.A;
		}

		public override Properties ClientProperties
		{
			get { return _clientProperties; }
		}
		/// <summary>
		/// The Href definition serialises through UrlPropertyDefinition, so a stored value is
		/// resolved as a link.
		/// </summary>
		protected static new Properties _clientProperties = TControl.Define(BaseButton._clientProperties,
			new UrlPropertyDefinition[] { new UrlPropertyDefinition("Href", "H", null) { IsUsedByClient = false } });

		public string Href
		{
			get { return this.GetProperty<string>("Href"); }
			set { ViewState["Href"] = value; }
		}

		[DefaultValue(HtmlTextWriterTag.A)]
		public override HtmlTextWriterTag Tag
		{
			get { return base.Tag; }
			set { base.Tag = value; }
		}

		[PersistenceMode(PersistenceMode.Attribute)]
		public override ServerEvent<EventArgs> Click
		{
			get { return base.Click; }
		}

		public event EventHandler ServerClick;

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			if (ServerClick != null)
			{
				// This binds the ServerClick delegate as it is at OnInit, so handlers added to
				// ServerClick afterwards are not forwarded to Click.Server.
				Click.Server += new EventHandler<EventArgs>(ServerClick.Invoke);
			}
		}

		protected internal override void RegisterIncludes(IncludeCollection includes)
		{
			base.RegisterIncludes(includes);
			includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Simple.LinkControl.js", typeof(BaseCommandControl)));
		}
		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			if (Enabled)
			{
				// A null Href still renders an empty href attribute.
				writer.AddAttribute(HtmlTextWriterAttribute.Href, Href ?? "");
			}
			base.AddAttributesToRender(writer);
		}
		protected override void RenderContents(HtmlTextWriter writer)
		{
			base.RenderContents(writer);
			writer.Write(Text);
			if (this.get_IsDesignMode() && String.IsNullOrEmpty(Text))
			{
				writer.Write(this.GetType().Name);
			}
		}
	}
}
