/*
 * Combo box list control: a text input, a drop-down button div and a list div that holds the
 * base-rendered groups and options. It adds an Editable client property and a set of element,
 * event and key-press scripts, plus an extra stylesheet for IE 7 and earlier. It ensures the
 * "combobox" and "option" CSS classes appear once each on render.
 */
using System.Web;
using System.Web.UI;
namespace TELLAVEL.Turbo.Controls
{
	public class ComboBox : BaseComplexListControl
	{
		#region Properties
        public override Properties ClientProperties { get { return _clientProperties; } }
        /// <summary>
        /// Adds Editable to the base list properties, with client name "Ed" and default true.
        /// </summary>
        protected static Properties _clientProperties = Define(BaseComplexListControl._clientProperties,
	            new[] { new PropertyDefinition<bool>("Editable", "Ed", true) }
        );

		public bool Editable { get { return GetProperty<bool>("Editable"); } set { ViewState["Editable"] = value; } }
		#endregion
		protected internal override void RegisterIncludes(IncludeCollection includes)
		{
			base.RegisterIncludes(includes);
			
            // Each client helper the combo box script relies on is registered here, after the base
            // list includes and before ComboBox.js itself.
            includes.Add(Script.Element_PerformRecursive);
            includes.Add(Script.Element_AddClass);
            includes.Add(Script.Element_HasClass);
            includes.Add(Script.Element_RemoveClass);
            includes.Add(Script.Element_setSelectionEnabled);

            includes.Add(Script.KeyPressHandler);
            includes.Add(Script.Events_Stop);
            includes.Add(Script.Events_Cancel);
            includes.Add(Script.Events_GetKeyCode);
            includes.Add(Script.Events_Remove);

			includes.Add(new StyleResourceInclude("TELLAVEL.Turbo.Res.CSS.ComboBox.css", typeof(ComboBox)));
            // The browser name is matched by substring "IE", and versions up to 7 also get the
            // IE6/7 stylesheet, after the main one.
            if (Page.Request.Browser.Browser.Contains("IE") && Page.Request.Browser.MajorVersion <= 7)
            {
                includes.Add(new StyleResourceInclude("TELLAVEL.Turbo.Res.CSS.ComboBox_IE67.css", typeof(ComboBox)));
            }

			includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.ListControl.ComboBox.js", typeof(ComboBox)));
		}

	    protected override void AddAttributesToRender(HtmlTextWriter writer)
	    {
            // The class is stripped and then appended, so repeated renders never stack it: "x
            // combobox" becomes "x", then "x combobox"; a null CssClass gives " combobox".
            CssClass = (CssClass ?? "").Replace(" combobox", "") + " combobox";
	        base.AddAttributesToRender(writer);
	    }

        /// <summary>
        /// Output order matters: the text input, then the button div with its image URL as a
        /// background, then the list div that wraps the base rendering of groups and options.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
		{
			// Render text box control part
			writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
			writer.RenderBeginTag(HtmlTextWriterTag.Input);
			writer.RenderEndTag();

			// Render dropdown button control part
            writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundImage, Page.ClientScript.GetWebResourceUrl(typeof(ComboBox), "TELLAVEL.Turbo.Res.Img.ComboBoxDownButton.png"));
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "button");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);
			writer.RenderEndTag();

			// Render list
			writer.AddAttribute(HtmlTextWriterAttribute.Class, "list");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);
			base.RenderContents(writer);
			// End: Render list
			writer.RenderEndTag();
		}
		protected override void RenderItemGroupBeginTag(HtmlTextWriter writer, ListItem item)
		{
            // Opens the one div that RenderItemGroup closes after writing the group's children.
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "group");
			writer.RenderBeginTag(HtmlTextWriterTag.Div);
		}
		public override void RenderItemOption(HtmlTextWriter writer, ListItem item)
		{
            // Same strip-then-append rule as CssClass, so an item rendered twice keeps a single "
            // option" class.
            item.CssClass = (item.CssClass ?? "").Replace(" option", "") + " option";
			writer.AddAttribute(HtmlTextWriterAttribute.Value, item.Value);
			// The raw text also goes in a "text" attribute next to value; the visible content
			// below is encoded explicitly, because Write does not encode.
			writer.AddAttribute("text", item.Text);
			item.AddAttributes(writer);
			writer.RenderBeginTag(HtmlTextWriterTag.Div);
			writer.Write(HttpUtility.HtmlEncode(item.Text));
			writer.RenderEndTag();
		}
	}
}
