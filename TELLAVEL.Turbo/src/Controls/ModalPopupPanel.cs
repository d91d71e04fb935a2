/*
 * A popup panel with an optional title bar and a body div, driven by the client script and
 * stylesheet it registers. Three lists of command controls are wired in OnInit. Open and cancel
 * controls get client script that shows or hides the panel. OK controls get a server click handler
 * that hides the panel, plus a post scenario that sends its Shown property back. Most settings are
 * written to ViewState and read through GetProperty, and _clientProperties gives each one a short
 * key and a default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Web.UI;
using TELLAVEL.Web.Utils;
using TELLAVEL.Turbo.Design;
using System.Runtime.Versioning;

namespace TELLAVEL.Turbo.Controls
{
	public class ModalPopupPanel : BasePopupControl
	{
		/// <summary>
		/// Each of these backs one ID-list property and one control-list property below.
		/// </summary>
		private MultiControlValue<BaseCommandControl> _mcvOkControls;
		private MultiControlValue<BaseCommandControl> _mcvOpenControls;
		private MultiControlValue<BaseCommandControl> _mcvCancelControls;
		private StyledLabelElement _closeButton = new StyledLabelElement();

		/// <summary>
		/// Adds this panel's definitions to the base popup's set. Each entry gives a name, a short
		/// key and a default. The Title and CSS class entries are marked as not used by the client;
		/// RenderBeginTag reads them on the server.
		/// </summary>
		protected static Properties _clientProperties = TControl.Define(
			BasePopupControl._clientProperties,
			new []
			{
				new BasePropertyDefinition[]
				{
					new EnumPropertyDefinition<BlockingMode>("Blocking", "B", BlockingMode.All),
					new PropertyDefinition<string>("OpenArgument", "OA", null),
					new PropertyDefinition<string>("Title", "Ti", null) { IsUsedByClient = false },
					new PropertyDefinition<string>("TitleCssClass", "TC", "title") { IsUsedByClient = false },
					new PropertyDefinition<string>("BodyCssClass", "BC", "body") { IsUsedByClient = false },
					new ControlIdPropertyDefinition("DefaultButtonId", "DB", null)
				}
			}
		);

		/// <summary>
		/// ShowTitle is an auto-property, so its true default has to be set here to agree with its
		/// DefaultValue attribute.
		/// </summary>
		public ModalPopupPanel()
		{
			_mcvOkControls = new MultiControlValue<BaseCommandControl>(this);
			_mcvOpenControls = new MultiControlValue<BaseCommandControl>(this);
			_mcvCancelControls = new MultiControlValue<BaseCommandControl>(this);
			ShowTitle = true;
			_closeButton.Text = "x";
		}

		[DefaultValue(BlockingMode.All)]
		public BlockingMode Blocking
		{
			get { return GetProperty<BlockingMode>("Blocking"); }
			set { ViewState["Blocking"] = value; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string OpenArgument
		{
			get { return GetProperty<string>("OpenArgument"); }
			set { ViewState["OpenArgument"] = value; }
		}

		[TypeConverter(typeof(MultiStringConverter))]
		[Editor(typeof(ControlIdCollectionEditor<CommandControlIdLister>), typeof(System.Drawing.Design.UITypeEditor))]
		public IList<string> OpenControlIds
		{
			get { return _mcvOpenControls.IdList; }
			// Replaces the contents of the existing ID list instead of swapping the list object,
			// so the backing MultiControlValue keeps its own list.
			set
			{
				_mcvOpenControls.IdList.Clear();
				_mcvOpenControls.IdList.AddRange(value);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<BaseCommandControl> OpenControls
		{
			get { return _mcvOpenControls.ControlList; }
		}

		[TypeConverter(typeof(MultiStringConverter))]
		[Editor(typeof(ControlIdCollectionEditor<CommandControlIdLister>), typeof(System.Drawing.Design.UITypeEditor))]
		public List<string> OkControlIds
		{
			get { return _mcvOkControls.IdList; }
			set
			{
				_mcvOkControls.IdList.Clear();
				_mcvOkControls.IdList.AddRange(value);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public List<BaseCommandControl> OkControls
		{
			get { return _mcvOkControls.ControlList; }
		}

		[TypeConverter(typeof(MultiStringConverter))]
		[Editor(typeof(ControlIdCollectionEditor<CommandControlIdLister>), typeof(System.Drawing.Design.UITypeEditor))]
		public IList<string> CancelControlIds
		{
			get { return _mcvCancelControls.IdList; }
			set
			{
				_mcvCancelControls.IdList.Clear();
				_mcvCancelControls.IdList.AddRange(value);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IList<BaseCommandControl> CancelControls
		{
			get { return _mcvCancelControls.ControlList; }
		}

		[DefaultValue("")]
		public string Title
		{
			get { return GetProperty<string>("Title"); }
			set { ViewState["Title"] = value; }
		}

		[DefaultValue("title")]
		[CssClassProperty]
		public string TitleCssClass
		{
			get { return GetProperty<string>("TitleCssClass"); }
			set { ViewState["TitleCssClass"] = value; }
		}

		[DefaultValue("body")]
		[CssClassProperty]
		public string BodyCssClass
		{
			get { return GetProperty<string>("BodyCssClass"); }
			set { ViewState["BodyCssClass"] = value; }
		}

		[IDReferenceProperty]
		[TypeConverter(typeof(ControlIdConverter<CommandControlIdLister>))]
		[DefaultValue("")]
		public string DefaultButtonId
		{
			get { return GetProperty<string>("DefaultButtonId"); }
			set { ViewState["DefaultButtonId"] = value; }
		}

		[DefaultValue(true)]
		[Category("Appearance")]
		public bool ShowTitle
		{
			get;
			set;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public StyledLabelElement CloseButton
		{
			get { return _closeButton; }
		}

		public override Properties ClientProperties
		{
			get { return _clientProperties; }
		}

		/// <summary>
		/// Nothing is wired when TPage is null. For open and cancel controls, the show/hide call is
		/// put before the control's own client script, so the panel changes state before that
		/// script runs.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);

			if(TPage != null)
			{
				foreach(var open in OpenControls)
				{
					open.Click.Client = GetShowHideScript(true) + open.Click.GetEventClientScript(null);
				}

				foreach(var cancel in CancelControls)
				{
					cancel.Click.Client = GetShowHideScript(false) + cancel.Click.GetEventClientScript(null);
				}

				// An open or cancel control with no server event (the page's Init attaches them)
				// would go on to post the whole form.
				TPage.Init += (s, a) => { foreach(var c in OpenControls.Concat(CancelControls)) if(!c.Click.Active) c.Click.Client += "return false;"; };

				// Each OK control hides the panel through okControl_Click. It also gets a post
				// scenario that does not cause validation and lists this panel's Shown property,
				// with the value false, among its return controls.
				foreach(var ok in OkControls)
				{
					ok.Click.Server += okControl_Click;

					var ps = new PostScenario();
					ps.CausesValidation = false;
					ps.ReturnControls.Add(new ControlReference { ControlId = UniqueID, Value = false, Properties = new[] { "Shown" } });
					ok.Click.EnsureScenario(ps);
				}
			}
		}

		protected internal override void RegisterIncludes(IncludeCollection includes)
		{
			base.RegisterIncludes(includes);
			includes.Add(Script.Math);
			includes.Add(Script.SizePos);
			includes.Add(Script.ElementSearch);
			includes.Add(Script.String_IsNullOrEmpty);
			includes.Add(Script.Array_IndexOf);
			includes.Add(Script.Array_Remove);
			includes.Add(Script.Events_GetKeyCode);
			includes.Add(Script.Events_GetMouseCoordsScreen);
			includes.Add(Script.Events_Stop);
			includes.Add(Script.Element_setOpacity);
			includes.Add(Script.CSS_GetNumericValue);
			includes.Add(Script.Events_Remove);
			includes.Add(Script.Events_Cancel);
			includes.Add(Script.Element_setSelectionEnabled);

			if(TPage.BrowserType == BrowserType.IE6 || TPage.BrowserType == BrowserType.IE7)
			{
				includes.Add(Script.CSS_MakeBlocking);
			}

			if(TPage.BrowserType == BrowserType.IE6)
			{
				includes.Add(Script.CSS_HideWindowedElements);
			}

			includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Popup.ModalPopupPanel.js", typeof(ModalPopupPanel)));
			includes.Add(new StyleResourceInclude("TELLAVEL.Turbo.Res.CSS.ModalPopupPanel.css", typeof(ModalPopupPanel)));
		}

		/// <summary>
		/// Hides the panel unless the current scenario validated and the page came out invalid. For
		/// example, a failed validator on a validating post leaves Shown unchanged.
		/// </summary>
		private void okControl_Click(object sender, EventArgs e)
		{
			if(TPage.CurrentScenario.CausesValidation)
			{
				if(TPage.IsValid)
					Shown = false;
			}
			else
				Shown = false;
		}

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			if(!this.get_IsDesignMode())
			{
				// Browsers reported as IE with a major version of 6 or lower get absolute
				// positioning, and all others get fixed. In design mode no position style is added
				// at all.
				if(Page.Request.Browser.Browser == "IE" && Page.Request.Browser.MajorVersion <= 6)
				{
					writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "absolute");
				}
				else
				{
					writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "fixed");
				}
			}
			
			base.AddAttributesToRender(writer);
		}

		/// <summary>
		/// Writes the panel tag first and then, if ShowTitle is set, a title div holding a span
		/// with Title and the optional close link. Last comes the body div, which is left open for
		/// the content.
		/// </summary>
		protected override void RenderBeginTag(HtmlTextWriter writer)
		{
			base.RenderBeginTag(writer);

			if(ShowTitle)
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Class, TitleCssClass);
				writer.AddAttribute("onselectstart", "return false;");
				writer.RenderBeginTag(HtmlTextWriterTag.Div);

				writer.RenderBeginTag(HtmlTextWriterTag.Span);
				writer.Write(Title);
				writer.RenderEndTag();

				if(CloseButton.Visible)
				{
					if(!this.get_IsDesignMode())
					{
						// The close link's onclick hides the panel; in design mode it gets no
						// handler.
						writer.AddAttribute(HtmlTextWriterAttribute.Onclick, TPage.PrepareScript(GetShowHideScript(false)));
					}
					CloseButton.AddAttributes(writer);
					writer.RenderBeginTag(HtmlTextWriterTag.A);
					CloseButton.Render(writer);
					writer.RenderEndTag();
				}

				writer.RenderEndTag();
			}
			writer.AddAttribute(HtmlTextWriterAttribute.Class, BodyCssClass);
			writer.RenderBeginTag(HtmlTextWriterTag.Div);
		}

		/// <summary>
		/// Closes the body div left open by RenderBeginTag before the base closes the panel tag, so
		/// the two methods must stay paired.
		/// </summary>
		protected override void RenderEndTag(HtmlTextWriter writer)
		{
			writer.RenderEndTag();
			base.RenderEndTag(writer);
		}
	}
}
