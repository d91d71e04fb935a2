using System;
using System.Collections.Generic;
using TELLAVEL.DotNetUtils;
using TELLAVEL.Web.Utils;
using System.Web.UI;
using TELLAVEL.JSON;
using System.ComponentModel;


namespace TELLAVEL.Turbo.Controls
{
    /// <summary>
    /// DelayedLoadPanel control.
    /// </summary>
    [ParseChildren(true)]
    [PersistChildren(false)]
    [Designer(typeof(TELLAVEL.Turbo.Design.DelayedLoadPanelDesigner))]
    public class DelayedLoadPanel : BaseComplexControl
    {

        /// <summary>
        /// Template display event (server).
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ServerEvent<EventArgs> Display { get { return GetServerEvent<EventArgs>("Display"); } }
        /// <summary>
        /// Client-side event for the end of content display; the client script raises it, and
        /// nothing in this class does.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ClientEvent DisplayComplete { get { return GetEvent<ClientEvent>("DisplayComplete"); } }


        /// <summary>
        /// Initializes a new instance of the <see cref="DelayedLoadPanel"/> class.
        /// </summary>
        public DelayedLoadPanel()
        {
            // Both templates are built before the page hooks below, so TPage_PreInit and the
            // container additions after this can use them.
            _initial = new SingleInstanceTemplate("Initial");
            _content = new SingleInstanceTemplate("Content");

            // The hooks are skipped in design mode and when no TPage is current, so then the panel
            // gets no UpdatePanel wrapper and _upd stays null.
            if (!IsDesignMode && TPage.Current != null)
            {
                // TPage ensures that DLP is in UpdatePanel
                TPage.Current.Init += TPage_Init;
                // Template containers are set up in PreInit, before Init moves this control under
                // an UpdatePanel.
                TPage.Current.AttachPreInit(TPage_PreInit); // for initiating containers
            }

            // Both containers are always child controls; RenderChildren then picks which one gets
            // written out.
            Controls.Add(Initial.Container);
            Controls.Add(Content.Container);

        }


        /// <summary>
        /// Gets the properties for client.
        /// </summary>
        public override Properties ClientProperties { get { return _clientProperties; } }

        /// <summary>
        /// Gets or sets whether content was displayed.
        /// </summary>
        [DefaultValue(false)]
        public bool Displayed { get { return GetProperty<bool>("Displayed"); } set { 
            // do post only if show not from the beggining
            bool changed = !object.Equals(ViewState["Displayed"], value);
            // The setter stores the value first and then reads Displayed back, so the check below
            // sees the value just set.
            ViewState["Displayed"] = value; if (Displayed) { 
            // changed is true when the value really changed. Setting true again, or
            // showing the content in a non-Ajax post, does no partial update.
            if(changed&& TPage!=null&&TPage.CurrentScenario!=null&&TPage.CurrentScenario.PostMode==PostMode.Ajax)
            {
                // This adds the wrapping UpdatePanel to the current Ajax scenario so the new
                // Content markup is sent back. _upd is null if TPage_Init never ran.
                TPage.CurrentScenario.Ensure(_upd);
                // The key uses UniqueID so each panel registers its own load call. It is ignored
                // when the value did not change.
                // The new Content's control gets no state in an Ajax answer, so the script tells it.
                TPage.RegisterStartupScript("TELLAVEL.DLP" + this.UniqueID, string.Format(@"$$(""{0}"").set_Displayed(true);$$(""{0}"").window_Load();", ClientID));
            }
            }
        } }



        /// <summary>
        /// This is the UpdatePanel that TPage_Init inserts around this control. It is the region
        /// refreshed when content is displayed.
        /// </summary>
        private UpdatePanel _upd;

        /// <summary>
        /// Gets the initial template for the DelayedLoadPanel.
        /// </summary>
        /// <value>The initial template.</value>
        [Browsable(false)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public SingleInstanceTemplate Initial { get { return _initial; } }
        private SingleInstanceTemplate _initial;

        /// <summary>
        /// Gets the content template for the DelayedLoadPanel.
        /// </summary>
        /// <value>The content template.</value>
        [Browsable(false)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public SingleInstanceTemplate Content { get { return _content; } }
        private SingleInstanceTemplate _content;

        /// <summary>
        /// Gets a value indicating whether current state of parent container uses DLP Content template.
        /// </summary>
        /// <param name="control">Control to get state for.</param>
        /// <returns></returns>
        public static bool IsDisplayed(Control control)
        {
            // A control with no parent counts as not displayed. This holds even outside any panel.
            if (control.Parent != null)
            {
                // Only the nearest enclosing panel is checked; outer panels are not checked.
                DelayedLoadPanel dlp = control.Parent.GetAscendant<DelayedLoadPanel>();
                // A control with no enclosing panel counts as displayed.
                return dlp == null || dlp.Displayed;
            }
            return false;
        }



        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // At design time the page hooks are not attached, so the templates are set up here.
            if (IsDesignMode)
            {
                Initial.Init();
                Content.Init();
            }
        }
        private void TPage_PreInit(object sender, EventArgs e)
        {
            // initialize children controls since their Parent won't be set directly on page init
            Initial.Init();
            // Content is set up even while Initial is showing, so its controls exist when a later
            // postback displays them.
            Content.Init();
        }
        private void TPage_Init(object sender, EventArgs e)
        {
            // insert an update panel around this control
            Control parent = this.Parent;
            // A fresh UpdatePanel wrapper is made on each request, because the control tree is
            // rebuilt every time.
            _upd = new UpdatePanel();
            int index = parent.Controls.IndexOf(this);
            // Inserting at this control's index keeps its place among its siblings. Then the
            // control is moved inside the wrapper.
            parent.Controls.AddAt(index, _upd);
            _upd.Controls.Add(this);
            // With no scenario set, the event falls back to the "_psEmpty" id instead of an empty
            // one.
            if(string.IsNullOrEmpty(Display.PostScenarioId))
                Display.PostScenarioId=TPage.EmptyPostScenarioId;
        }
        /// <summary>
        /// Registers all JavaScript includes.
        /// </summary>
        protected internal override void RegisterIncludes(IncludeCollection includes)
        {
            base.RegisterIncludes(includes);
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.DelayedLoadPanel.js", typeof(DelayedLoadPanel)));
        }
        public override void RaiseEvent(string name, string argument)
        {
            switch (name)
            {
                // The name matches the ServerEvent key "Display". Other names go to the base
                // class.
                case "Display":
                    OnDisplay(EventArgs.Empty);
                    break;
                default:
                    base.RaiseEvent(name, argument);
                    break;
            }
        }
        protected virtual void OnDisplay(EventArgs e)
        {
            // Displayed is set before the handlers run, so handlers already see the Content state.
            // The setter also queues the partial update.
            Displayed = true;

            Display.Raise(this, e);
        }

        /// <summary>
        /// Gets whether this instance requires the name attribute to be rendered.
        /// </summary>
        /// <returns>true if NAME attribute requires rendering; otherwise false.</returns>
        protected override bool IsNameAttributeRendered()
        {
            // A name attribute is always rendered for this control.
            return true;
        }



        protected override void RenderChildren(HtmlTextWriter writer)
        {
            // in design mode, render both templates with captions
            if (IsDesignMode)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.FontWeight, "bold");
                writer.AddStyleAttribute(HtmlTextWriterStyle.FontSize, "13px");
                writer.AddStyleAttribute(HtmlTextWriterStyle.FontFamily, "Verdana");
                writer.AddStyleAttribute(HtmlTextWriterStyle.Color, "red");

                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.Write("Initial");
                writer.RenderEndTag();

                // div container
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                // The designer renders outside the page lifecycle, so each template is set up just
                // before it is drawn.
                Initial.Init();
                Initial.Container.RenderControl(writer);
                writer.RenderEndTag();

                writer.AddStyleAttribute(HtmlTextWriterStyle.FontWeight, "bold");
                writer.AddStyleAttribute(HtmlTextWriterStyle.FontSize, "13px");
                writer.AddStyleAttribute(HtmlTextWriterStyle.FontFamily, "Verdana");
                writer.AddStyleAttribute(HtmlTextWriterStyle.Color, "red");

                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.Write("Content");
                writer.RenderEndTag();

                // div container
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                Content.Init();
                Content.Container.RenderControl(writer);
                writer.RenderEndTag();
                return;
            }
            // At run time only one template is written out. The other stays in the control tree
            // but produces no markup.
            if (Displayed)
            {
                Content.Container.RenderControl(writer);
            }
            else
            {
                Initial.Container.RenderControl(writer);
            }
        }

        /// <summary>
        /// Definitions of properties for client.
        /// </summary>
        protected static Properties _clientProperties = TControl.Define(TControl._clientProperties, new IEnumerable<BasePropertyDefinition>[]
            {
                new BasePropertyDefinition[]{
                new PropertyDefinition<bool>("Displayed","D", false),
            },
            });


    }
}
