using System;
using System.ComponentModel;
using System.Web.UI;

namespace TELLAVEL.Turbo.Controls
{
	/// <summary>
	/// A control that the user clicks to run a command: its Click event runs on the client, and on
	/// the server through its scenario or a plain form post.
	/// </summary>
	[DefaultEvent("Click")]
	public abstract class BaseCommandControl : BaseSimpleValueControl
	{
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[Editor(typeof(TELLAVEL.Win.Utils.Design.PropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[Category("Events")]
		public virtual ServerEvent<EventArgs> Click { get { return GetServerEvent<EventArgs>("Click"); } }

		protected override void AddAttributesToRender(HtmlTextWriter writer)
		{
			var script = GetEventScript(Click.GetEventScript(null), Attributes["onclick"]);
			if (!string.IsNullOrEmpty(script))
				writer.AddAttribute(HtmlTextWriterAttribute.Onclick, script);
			base.AddAttributesToRender(writer);
		}

		public override void RaiseEvent(string name, string argument)
		{
			if (name == "Click")
				OnClick(EventArgs.Empty);
			base.RaiseEvent(name, argument);
		}

		protected virtual void OnClick(EventArgs e)
		{
			Click.Raise(this, e);
		}
	}
}
