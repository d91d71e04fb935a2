/*
 * Multi-value list control that renders each item as a checkbox input. Its client properties
 * extend the complex list's definitions with the shared complex-input-list set. Group and option
 * rendering are handed to ComplexInputListControlCommon together with this control. That helper
 * can then call back into RenderItemOptionInternal for the bare input element.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using TELLAVEL.Turbo.Controls;

namespace TELLAVEL.Turbo.Controls
{
    public class CheckBoxList : BaseComplexMultiValueListControl, IComplexInputListControl
    {
        /// <summary>
        /// Built once per type by merging the base complex-list definitions with the shared
        /// input-list definitions.
        /// </summary>
        protected static Properties _clientProperties = TControl.Define(BaseComplexListControl._clientProperties,
            ComplexInputListControlCommon.Properties);

        public CheckBoxList()
        {

        }

        public override Properties ClientProperties
        {
            get { return _clientProperties; }
        }

        public Orientation RepeatDirection
        {
            get { return this.GetProperty<Orientation>("RepeatDirection"); }
            // The value is written to ViewState, while the getter reads it through GetProperty.
            set { ViewState["RepeatDirection"] = value; }
        }

        protected internal override void RegisterIncludes(IncludeCollection includes)
        {
            base.RegisterIncludes(includes);
            ComplexInputListControlCommon.RegisterIncludes(this, includes);
            // Adds the shared input-list scripts, then the string builder and array-contains
            // helpers, then this control's own script embedded in the assembly.
            includes.Add(Script.StringBuilder);
            includes.Add(Script.Array_Contains);
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.ListControl.CheckBoxList.js", typeof(CheckBoxList)));
        }

        protected override void RenderItemGroupBeginTag(HtmlTextWriter writer, ListItem item)
        {
            ComplexInputListControlCommon.RenderItemGroupBeginTag(this, writer, item);
        }

        public override void RenderItemOption(HtmlTextWriter writer, ListItem item)
        {
            ComplexInputListControlCommon.RenderItemOption(this, writer, item);
        }

        /// <summary>
        /// Writes a single input of type checkbox carrying the item's value, marked checked when
        /// the item is selected. The attributes have to be added before RenderBeginTag, because the
        /// writer attaches pending attributes to the next opened tag.
        /// </summary>
        public void RenderItemOptionInternal(HtmlTextWriter writer, ListItem item)
        {
            if (item.Selected)
                writer.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");

            writer.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, item.Value);
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
        }
    }
}
