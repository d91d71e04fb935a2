/*
 * A control that writes its Text property directly into the output. Render is overridden, so none
 * of the Span tag or attributes given to the base is emitted. Text is kept in ViewState and
 * exposed to the client under the short name "Tx".
 */
using System;
using System.ComponentModel;
using System.Web.UI;

namespace TELLAVEL.Turbo.Controls
{
	public class Literal : TControl
	{
		public Literal() : base(HtmlTextWriterTag.Span) { }

		public override Properties ClientProperties
		{
			get { return _clientProperties; }
		}
		protected static new Properties _clientProperties = TControl.Define(TControl._clientProperties,
		new BasePropertyDefinition[] { new PropertyDefinition<string>("Text", "Tx", null) }
		);

		#region Overrides
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override HtmlTextWriterTag Tag
		{
			get { return base.Tag; }
			set { base.Tag = value; }
		}
		#endregion

		[Category("Appearance")]
		public string Text
		{
			get { return this.GetProperty<string>("Text"); }
			set { ViewState["Text"] = value; }
		}

		protected override void Render(HtmlTextWriter writer)
		{
			writer.Write(Text);
		}
	}
}
