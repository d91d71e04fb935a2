using System.ComponentModel;
using System.Web.UI;

using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls
{
    public class CssClassPropertyDefinition : PropertyDefinition<string>
    {
        public CssClassPropertyDefinition()
            : base("CssClass", "C", "")
        {
            this.IsHTML = true;
        }

        protected internal override string GetValue(TControl control)
        {
            // A missing class attribute and an empty one both yield the default "".
            if (string.IsNullOrEmpty(control.Attributes["class"]))
                return this.DefaultValue;
            return control.Attributes["class"];
        }

        protected override void SetValue(TControl control, string value)
        {
            control.Attributes["class"] = value;
        }

        protected override void DoSerializeValue(TControl control, JsonWriter jw)
        {
            jw.Value(control.TPage.PrepareCSSValues(GetValue(control)));
        }

        protected override void DoDeserializeValue(TControl control, IJsonReader jr)
        {
            string value = jr.Value as string; 
            SetValue(control, control.TPage.CSSObfuscator.ClarifyValues(value));
        }
    }
}
