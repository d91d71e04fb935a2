/*
 * Text input whose element depends on Mode. SingleLine and Password render an input of type text
 * or password with the value as an attribute. MultiLine and ExpandableMultiLine render a textarea
 * with the HTML-encoded value as its content. ExpandableMultiLine also adds a key-up script that
 * grows the box up to MaxHeight pixels. ReadOnly and MaxHeight are client properties kept in
 * ViewState, while Mode is an ordinary auto-property.
 */
using System;
using System.Web;
using System.Web.UI;
using System.ComponentModel;

using TELLAVEL.Web.Utils;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls
{
    public class TextBox : BaseFieldControl<string>
    {
        #region StaticMembers

        /// <summary>
        /// When the content overflows, the height becomes the smaller of the MaxHeight attribute
        /// and scrollHeight + 10. With MaxHeight 150, a scrollHeight of 120 gives 130 and a
        /// scrollHeight of 200 gives 150.
        /// </summary>
        private const string OnKeyUpScript = "if(this.scrollHeight > this.offsetHeight) $(this).set_Height(Math.min(parseInt(this.getAttribute('MaxHeight')), this.scrollHeight + 10));";

        #endregion

        #region Construction and initialization

        public TextBox()
        {
            // Matches the DefaultValue attribute declared on Mode.
            this.Mode = TextBoxMode.SingleLine;
        }

        #endregion

        #region Overriden properties

        public override Properties ClientProperties { get { return _clientProperties; } }

        #endregion

        #region Public properties

        [DefaultValueAttribute(TextBoxMode.SingleLine)]
        public TextBoxMode Mode { get; set; }
        /// <summary>
        /// The default of 150 matches the "MH" client property definition below.
        /// </summary>
        [DefaultValueAttribute(150)]
        public int MaxHeight { get { return GetProperty<int>("MaxHeight"); } set { ViewState["MaxHeight"] = value; } }
        [DefaultValueAttribute(false)]
        public bool ReadOnly { get { return GetProperty<bool>("ReadOnly"); } set { ViewState["ReadOnly"] = value; } }

        public override bool CanReceiveFocus { get { return true; } }
        #endregion

        #region Events handling

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
        }

        #endregion

        #region RegisterIncludes

        protected internal override void RegisterIncludes(IncludeCollection includes)
        {
            base.RegisterIncludes(includes);
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Simple.InputControl.js", typeof(BaseCommandControl)));
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Simple.TextBox.js", typeof(BaseCommandControl)));
            // Element_setHeight is loaded only in the mode whose key-up script calls set_Height.
            if (Mode == TextBoxMode.ExpandableMultiLine)
                includes.Add(Script.Element_setHeight);
        }

        #endregion

        #region Rendering

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            base.AddAttributesToRender(writer);

            // MultiLine adds no attributes here, because a textarea takes no type attribute.
            switch (Mode)
            {
                case TextBoxMode.ExpandableMultiLine:
                    // In design mode neither the script nor the MaxHeight attribute is written.
                    if (!this.get_IsDesignMode())
                    {
                        writer.AddAttribute("onkeyup", TPage.PrepareScript(OnKeyUpScript));
                        // The key-up script reads this attribute back on the client.
                        writer.AddAttribute("MaxHeight", MaxHeight.ToString());
                    }
                    break;
                case TextBoxMode.SingleLine:
                    writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
                    break;
                case TextBoxMode.Password:
                    writer.AddAttribute(HtmlTextWriterAttribute.Type, "password");
                    break;
            }
            if (ReadOnly)
                writer.AddAttribute(HtmlTextWriterAttribute.ReadOnly, "readonly");
        }

        /// <summary>
        /// Only input modes carry the value as an attribute. The textarea modes write it as element
        /// content in RenderContents instead.
        /// </summary>
        protected override void AddValueAttributes(HtmlTextWriter writer)
        {
            switch (Mode)
            {
                case TextBoxMode.SingleLine:
                case TextBoxMode.Password:
                    base.AddValueAttributes(writer);
                    break;
            }
        }

        /// <summary>
        /// Tag is chosen at render time, so the element matches Mode even if Mode changes after
        /// construction. It must be set before base.RenderBeginTag writes the tag.
        /// </summary>
        protected override void RenderBeginTag(HtmlTextWriter writer)
        {
            switch (Mode)
            {
                case TextBoxMode.MultiLine:
                case TextBoxMode.ExpandableMultiLine:
                    Tag = HtmlTextWriterTag.Textarea;
                    break;
                case TextBoxMode.SingleLine:
                case TextBoxMode.Password:
                    Tag = HtmlTextWriterTag.Input;
                    break;
            }
            base.RenderBeginTag(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            base.RenderContents(writer);
            switch (Mode)
            {
                case TextBoxMode.MultiLine:
                case TextBoxMode.ExpandableMultiLine:
                    // HTML-encoding makes characters such as < and & appear as text inside the
                    // textarea.
                    writer.Write(HttpUtility.HtmlEncode(Value));
                    break;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Shared by all instances. "RO" and "MH" are the short client names, with defaults false
        /// and 150, and both are HTML properties.
        /// </summary>
        protected static Properties _clientProperties = TControl.Define(BaseValueDisplayControl._clientProperties,
            new BasePropertyDefinition[] {
                new PropertyDefinition<bool>("ReadOnly", "RO", false) { IsHTML = true },
                new PropertyDefinition<Int32>("MaxHeight", "MH", 150) { IsHTML = true }
            });

        #endregion
    }
}
