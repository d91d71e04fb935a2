/*
 * A tab page rendered as a div inside a TabContainer, with a styled header and a SPAN that serves
 * as its tab. Changing Enabled shows or hides that span, and rendering takes the panel's height
 * from the container.
 */
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.Drawing.Design;
using TELLAVEL.Win.Utils.Design;
using System.ComponentModel;
using TELLAVEL.DotNetUtils;

namespace TELLAVEL.Turbo.Controls
{
    [Designer(typeof(System.Web.UI.Design.ContainerControlDesigner))]
    public class TabPanel : BaseComplexControl
    {
        internal TabContainer _container;
        private StyledLabelElement _header = new StyledLabelElement();
        internal HtmlGenericControl _spanTab = new HtmlGenericControl("SPAN");

        public TabPanel() : base()
        {
            Tag = HtmlTextWriterTag.Div;
        }

        [Editor(typeof(PropertyEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public StyledLabelElement Header
        {
            get { return _header; }
        }

        /// <summary>
        /// Disabling hides the tab span and, when a container has been linked through _container,
        /// asks that container to verify its active tab.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
                _spanTab.Style[HtmlTextWriterStyle.Display] = value == true ? "inline-block" : "none";
                if (value == false)
                {
                    if (_container != null)
                    {
                        _container.VerifyActiveTab();
                    }
                }
            }
        }

        [Browsable(false)]
        public TabContainer Container
        {
            // The container is the panel's grandparent control, so this is null when the panel
            // does not sit two levels below a TabContainer.
            get { return Parent.Parent as TabContainer; }
        }

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            // A container height of 300 renders as a CSS height of "300px"; when the container has
            // no height set, no height style is added.
            if (Container.Height != null)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Height, Container.Height + "px");
            }
            base.AddAttributesToRender(writer);
        }
    }
}
