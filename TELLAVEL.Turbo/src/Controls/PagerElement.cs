/*
 * Styled label element for pagers that adds a link target. The link is serialized under the short
 * JSON name "H" only when it is non-empty, is read back under the same name, and counts toward the
 * dirty state.
 */
using TELLAVEL.JSON;
using TELLAVEL.Turbo.Controls;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.Design;
using TELLAVEL.Turbo.Design;

namespace TELLAVEL.Turbo.Controls
{
    public class PagerElement : StyledLabelElement
    {
        /// <summary>
        /// Created once and exposed without a setter, so markup fills it as an inner property.
        /// </summary>
        private DualHref _href = new DualHref();

        public PagerElement()
        {
        }

        [DefaultValue("")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [NotifyParentProperty(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DualHref Href
        {
            get { return _href; }
        }

        public override void SerializeContents(JsonWriter jw)
        {
            base.SerializeContents(jw);

            // An empty href writes no "H" key at all.
            if (!Href.IsEmpty)
            {
                jw.PropertyName("H");
                Href.Serialize(jw);
            }
        }

        [Browsable(false)]
        public override bool IsDirty
        {
            get
            {
                return base.IsDirty || Href.IsDirty;
            }
        }

        public override void DeserializeContent(IJsonReader jr, string prShortName)
        {
            base.DeserializeContent(jr, prShortName);
            // The base class handles its own names first. Here only "H" is picked up and any other
            // name is ignored.
            switch (prShortName)
            {
                case "H":
                    this.Href.Deserialize(jr);
                    break;
            }
        }
    }
}
