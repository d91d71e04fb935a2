/*
 * Container based on a div that renders only its children at run time; the div's begin and end
 * tags are written only in design mode.
 */
using System.ComponentModel;
using System.Web.UI;
using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo.Controls
{
	[Designer(typeof(System.Web.UI.Design.ContainerControlDesigner))]
	[ParseChildren(false)]
	[PersistChildren(true)]
	public class PlaceHolder : TControl
	{
		public PlaceHolder()
			: base(HtmlTextWriterTag.Div)
		{ }

		protected override void RenderBeginTag(HtmlTextWriter writer)
		{
			if (this.IsDesignMode)
			{
				base.RenderBeginTag(writer);
			}
		}

		protected override void RenderEndTag(HtmlTextWriter writer)
		{
			if (this.IsDesignMode)
			{
				base.RenderEndTag(writer);
			}
		}
	}
}
