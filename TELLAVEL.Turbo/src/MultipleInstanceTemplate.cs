/*
 * Template instantiated once into a container that is rendered again for each instance under a
 * different ID. The container's normal RenderControl writes nothing, so output appears only
 * through Render. RenderInitScript passes the template to the client object as JSON.
 */
using System.Web.UI;
using System.ComponentModel;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo
{
    [ParseChildren(true, "Template")]
    public class MultipleInstanceTemplate : MarkupTemplate
    {
        #region Constructors

        public MultipleInstanceTemplate(string name) : base(name, TemplateInstance.Multiple) { }


        #endregion

        #region Public Properties

        [Browsable(false)]
        [PersistenceMode(PersistenceMode.InnerDefaultProperty)]
        [MergableProperty(false)]
        [TemplateInstance(TemplateInstance.Multiple)]
        [TemplateContainer(typeof(ContainerControl))]
        public ITemplate Template
        {
            get { return _template; }
            set { _template = value; }
        }

        #endregion

        #region Public Methods

        public override void Init()
        {
            base.Init();

            // After base initialization the container takes the template's name as its ID.
            Container.ID = Name;
        }

        public void Render(HtmlTextWriter writer, string id)
        {
            // Setting the ID per instance changes the IDs of the container's children, since it is
            // a naming container; the old ID is restored afterwards.
            string oldId = Container.ID;
            Container.ID = id;

            ((ContainerControl)Container).DoRender(writer);

            Container.ID = oldId;
        }

        public void RenderInitScript(HtmlTextWriter writer, string varName)
        {
            // Emits a call such as t0.get_RowTemplate().Deserialize(...); with the serialized
            // template as the argument.
            writer.WriteScript("{0}.get_{1}Template().Deserialize(", varName, Name);

            JsonWriter jw = new JsonWriter(writer);
            Serialize(jw);
            writer.WriteLine(");");
        }

        #endregion


        protected override BaseTemplateContainer CreateContainer()
        {
            return new ContainerControl();
        }

        #region Nested Classes

        internal class ContainerControl : BaseTemplateContainer, INamingContainer
        {
            public override void DoRender(HtmlTextWriter writer)
            {
                base.RenderControl(writer);
            }

            /// <summary>
            /// Left empty so the page's normal rendering skips the container.
            /// </summary>
            public override void RenderControl(HtmlTextWriter writer)
            {
            }
        }

        #endregion
    }
}
