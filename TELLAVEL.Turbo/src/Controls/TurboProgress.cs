/*
 * A popup progress control that adds itself to the page's ProgressControls during init and
 * registers its script include. Its activation settings are DisplayTimeout, the inclusion mode and
 * the post scenarios named by ScenarioIds, which resolve through a MultiControlValue.
 * DisplayTimeout reaches the client under the short code DT, with a default of 0. The control
 * skips rendering only when the page reports JavaScript as false.
 */
namespace TELLAVEL.Turbo.Controls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Web.UI;
    using TELLAVEL.DotNetUtils;

    public class TurboProgress : BasePopupControl
    {
        protected static Properties _clientProperties = TControl.Define(BasePopupControl._clientProperties, 
            new PropertyDefinition<int>("DisplayTimeout", "DT", 0)
            );

        private MultiControlValue<PostScenario> _mcvScenarios;

        public override Properties ClientProperties
        {
            get { return _clientProperties; }
        }

        public TurboProgress()
        {
            // Matches the DefaultValue attribute, so designer serialization treats AtLeastOne as
            // an unchanged value.
            ScenariosMode = InclusionMode.AtLeastOne;
            _mcvScenarios = new MultiControlValue<PostScenario>(this);
        }

        [DefaultValue(0)]
        [Category("Activation")]
        public int DisplayTimeout
        {
            get { return GetProperty<int>("DisplayTimeout"); }
            set { ViewState["DisplayTimeout"] = value; }
        }

        [Category("Activation")]
        [DefaultValue(TELLAVEL.DotNetUtils.InclusionMode.AtLeastOne)]
        public TELLAVEL.DotNetUtils.InclusionMode ScenariosMode { get; set; }

        /// <summary>
        /// A list of IDs of the post scenarios that activate this control.
        /// </summary>
        [Category("Activation")]
        [TypeConverter(typeof(MultiStringConverter))]
        [Editor(typeof(TELLAVEL.Turbo.Design.ControlIdCollectionEditor<TELLAVEL.Turbo.Design.PostScenarioIdLister>), typeof(System.Drawing.Design.UITypeEditor))]
        public List<string> ScenarioIds
        {
            get { return _mcvScenarios.IdList; }
            // The setter refills the list held by the MultiControlValue instead of replacing it,
            // so existing references to ScenarioIds see the new IDs; a null value throws from
            // AddRange.
            set
            {
                _mcvScenarios.IdList.Clear();
                _mcvScenarios.IdList.AddRange(value);
            }
        }

        /// <summary>
        /// The post scenarios that activate this control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [Editor(typeof(TELLAVEL.Turbo.Design.ControlIdCollectionEditor<TELLAVEL.Turbo.Design.PostScenarioIdLister>), typeof(System.Drawing.Design.UITypeEditor))]
        public List<PostScenario> Scenarios
        {
            get { return _mcvScenarios.ControlList; }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // Without a TPage, the control is not added to any ProgressControls list.
            if (TPage != null)
            {
                TPage.ProgressControls.Add(this);
            }
        }

        protected internal override void RegisterIncludes(IncludeCollection includes)
        {
            base.RegisterIncludes(includes);
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Popup.TurboProgress.js", typeof(TurboProgress)));
        }

        public override void RenderControl(HtmlTextWriter writer)
        {
            //Render unless JavaScript is known to be off.
            if (TPage == null || TPage.JavaScript != false)
            {
                base.RenderControl(writer);
            }
        }
    }
}
