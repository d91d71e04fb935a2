/*
 * Rendering helpers for list controls that draw each item as an input wrapped in a label, with
 * groups in span or div containers chosen by RepeatDirection. Each option carries the control's
 * UniqueID as name and the item value, plus an onchange script when ValueChanged is active, so the
 * browser posts the chosen values under one name. Also holds the RepeatDirection property
 * definition and the client script includes these controls need.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo.Controls
{
    public static class ComplexInputListControlCommon
    {
        #region Common Code

        /// <summary>
        /// Horizontal opens a span and Vertical a div, each with class "list_group"; the item
        /// argument is not used here.
        /// </summary>
        internal static void RenderItemGroupBeginTag(IComplexInputListControl listControl, HtmlTextWriter writer, ListItem item)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "list_group");
            switch (listControl.RepeatDirection)
            {
                case Orientation.Horizontal:
                    writer.RenderBeginTag(HtmlTextWriterTag.Span);
                    break;

                case Orientation.Vertical:
                    writer.RenderBeginTag(HtmlTextWriterTag.Div);
                    break;
            }
        }

        public static void RenderItemOption<T>(T listControl, HtmlTextWriter writer, ListItem item)
            where T : BaseComplexListControl, IComplexInputListControl
        {
            // The label is opened first, so the name, value and onchange attributes queued next
            // land on the tag that RenderItemOptionInternal opens inside it.
            writer.RenderBeginTag(HtmlTextWriterTag.Label);

            writer.AddAttribute(HtmlTextWriterAttribute.Name, listControl.UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Value, item.Value);
            if (listControl.ValueChanged.Active)
            {
                // Passes null to GetEventScript, so the script is not tied to a particular client
                // ID.
                writer.AddAttribute(HtmlTextWriterAttribute.Onchange, listControl.ValueChanged.GetEventScript(null));
            }

            listControl.RenderItemOptionInternal(writer, item);

            // item.Text is rendered outside so that the page source is more human readable
            // and so that developers can work with the rendered HTML when they need to
            writer.Write(HttpUtility.HtmlEncode(item.Text));
            writer.RenderEndTag();

            // Vertical layout puts a line break after each label; horizontal ones sit side by
            // side.
            if (listControl.RepeatDirection == Orientation.Vertical)
            {
                writer.Write("<br/>");
            }
        }

        /// <summary>
        /// Same span or div choice as the group tag but without a class.
        /// </summary>
        internal static void RenderItemItemBeginTag(IComplexInputListControl listControl, HtmlTextWriter writer, ListItem item)
        {
            switch (listControl.RepeatDirection)
            {
                case Orientation.Horizontal:
                    writer.RenderBeginTag(HtmlTextWriterTag.Span);
                    break;

                case Orientation.Vertical:
                    writer.RenderBeginTag(HtmlTextWriterTag.Div);
                    break;
            }
        }

        /// <summary>
        /// RepeatDirection with short name "RD" and default Horizontal.
        /// </summary>
        public static readonly BasePropertyDefinition[] Properties = new BasePropertyDefinition[] {   
                                new EnumPropertyDefinition<Orientation>("RepeatDirection", "RD", Orientation.Horizontal)
                            };

        #endregion

        #region Client Code

        internal static void RegisterIncludes(IComplexInputListControl listControl, IncludeCollection includes)
        {
            // The inputs' onchange (RenderItemOption) calls $SimpleControl.RaiseValueChanged.
            SimpleControlCommon.RegisterIncludes(null, includes);
            // Orientation enum and recursive element helpers, then the base input-list script from
            // a resource.
            includes.Add(Script.TEnums_Orientation);
            includes.Add(Script.Element_PerformRecursive);

            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.ListControl.BaseComplexInputListControl.js", typeof(CheckBoxList)));
        }

        #endregion
    }
}
