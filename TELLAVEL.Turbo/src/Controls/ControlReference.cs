/*
 * Server control that refers to another control by id; its constructors also attach the new
 * reference to some container so it joins the control tree.
 */
using System.Web.UI;

namespace TELLAVEL.Turbo.Controls
{
	[ToolboxData("<t:ControlReference runat=\"server\" ControlId=\"\" />")]
	[PersistChildren(false), ParseChildren(true)]
	public class ControlReference: BaseControlReference
	{
		public ControlReference()
		{ }

		public ControlReference(System.Web.UI.Control control)
		{
			// Prefers the TPage's special container, then the page's root Controls; a control with
			// no page leaves the reference unattached.
			if (control.get_TPage() != null)
			{
				control.get_TPage().SpecialContainer.Controls.Add(this);
			}
			else if (control.Page != null)
			{
				control.Page.Controls.Add(this);
			}

			this.ControlId = control.UniqueID;
		}

		public ControlReference(Control container, string controlId)
		{
			container.Controls.Add(this);
			this.ControlId = controlId;
		}

		public ControlReference(BaseControlReference gcr)
		{
			this.ControlId = gcr.ControlId;
			this.Value = gcr.Value;
			this.Properties = gcr.Properties;
			this.PropertiesMode = gcr.PropertiesMode;
			this.SendAs = gcr.SendAs;

			// The copy is added under the same parent as the reference it was built from.
			gcr.Parent.Controls.Add(this);
		}
	}
}
