/*
 * Renders an input element of type "image" whose src goes through Image.ResolveSrc. Src and Alt
 * are read through GetProperty and written to ViewState. Src also serves as the control's generic
 * value and serialized value, so binding or restoring a value sets the image source. The client
 * side loads the shared input script and the image-button script.
 */
using System;
using System.Web.UI;
using System.Security.Permissions;

using TELLAVEL.Web.Utils;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls
{
    public class ImageButton : BaseCommandControl, IImageControl
    {
        #region Construction and initialisation

        public ImageButton() : base()
        {
            // Fixes the element to an input tag; the "image" type is added when attributes are
            // rendered.
            Tag = HtmlTextWriterTag.Input;
        }

        #endregion

        #region Overriden properties

        public override Properties ClientProperties { get { return _clientProperties; } }
        public string Src { get { return GetProperty<string>("Src"); } set { ViewState["Src"] = value; } }
        public string Alt { get { return GetProperty<string>("Alt"); } set { ViewState["Alt"] = value; } }

        public override object GenericValue
        {
            get { return Src; }
            set { Src = (string)value; }
        }
        protected internal override string SerializedValue
        {
            get { return Src; }
            set { Src = value; }
        }
        #endregion


        #region RegisterIncludes

        protected internal override void RegisterIncludes(IncludeCollection includes)
        {
            base.RegisterIncludes(includes);
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Simple.InputControl.js", typeof(BaseCommandControl)));
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Simple.ImageButton.js", typeof(BaseCommandControl)));
        }

        #endregion

        #region Rendering

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "image");
            writer.AddAttribute(HtmlTextWriterAttribute.Src, Image.ResolveSrc(Src));

            // The alt attribute is left out entirely when Alt is null or empty.
            if (!string.IsNullOrEmpty(Alt))
                writer.AddAttribute(HtmlTextWriterAttribute.Alt, Alt);

            // The base attributes are added after type, src and alt.
            base.AddAttributesToRender(writer);
        }

        #endregion

        #region Properties

        /// <summary>
        /// This static definition is shared by all instances. It joins the base value-display
        /// properties with the shared image-control properties.
        /// </summary>
        protected static Properties _clientProperties = TControl.Define(BaseValueDisplayControl._clientProperties,
            ImageControlCommon.Properties);

        #endregion
    }
}
