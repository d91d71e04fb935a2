/*
 * Boolean field base for checkable inputs. It serializes the checked state as "on" or "", loads
 * the input and toggle scripts, and writes the checked attribute only when Value is true.
 */
using System.ComponentModel;
using System.Web.UI;
namespace TELLAVEL.Turbo.Controls
{
    public abstract class BaseToggleControl : BaseFieldControl<bool>
    {
        public override bool CanReceiveFocus { get { return true; } }

        [DefaultValue(false)]
        public override bool Value { get { return base.Value; } set { base.Value = value; } }

        /// <summary>
        /// Only the exact, case-sensitive string "on" sets true, which is what a browser posts for
        /// a checked box that has no value attribute; "On", "true", "" or null all give false.
        /// </summary>
        protected internal override string SerializedValue { get { return Value ? "on" : ""; } set { if (string.Equals(value, "on")) Value = true; else Value = false; } }

        protected internal override void RegisterIncludes(IncludeCollection includes)
        {
            base.RegisterIncludes(includes);
            // Both scripts are resolved against BaseCommandControl's type; the input script is
            // registered before the toggle script.
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Simple.InputControl.js", typeof(BaseCommandControl)));
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Simple.ToggleControl.js", typeof(BaseCommandControl)));
        }
        protected override void AddValueAttributes(HtmlTextWriter writer)
        {
            // An unchecked control gets no checked attribute at all, since HTML treats the
            // attribute's presence as checked.
            if (Value) writer.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
        }
    }
}
