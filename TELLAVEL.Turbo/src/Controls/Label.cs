/*
 * Renders a label element whose contents are Text. For names another control, found through
 * FindControlGlobal. The for attribute is set to the ClientID of the first control that can take
 * focus, searching that control and then its descendants. For and Text are defined with
 * IsUsedByClient false, so on the initial render they are sent only when listed in
 * SerializedProperties.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Permissions;
using System.Web.UI;
using TELLAVEL.Web.Utils;
using WebControl = System.Web.UI.WebControls.WebControl;

namespace TELLAVEL.Turbo.Controls {
	public class Label : BaseSimpleValueControl {
		protected static Properties _clientProperties = TControl.Define(BaseValueDisplayControl._clientProperties, new IEnumerable<BasePropertyDefinition>[] {
			new BasePropertyDefinition[] {
				new ControlIdPropertyDefinition("For", "F", null) { IsUsedByClient = false },
				new PropertyDefinition<string>("Text", "Tx", null) { IsUsedByClient = false }
			}
		});
		public Label() {
			Tag = HtmlTextWriterTag.Label;
		}

		public override Turbo.Properties ClientProperties { get { return _clientProperties; } }

		[DefaultValue(HtmlTextWriterTag.Label)]
		public override HtmlTextWriterTag Tag { get { return base.Tag; } set { base.Tag = value; } }
		[Category("Appearance")]
		public string Text { get { return GetProperty<string>("Text"); } set { ViewState["Text"] = value; } }
		[TypeConverter(typeof(Design.ControlIdConverter<Design.FocusableControlIdLister>))]
		[MergableProperty(false)]
		[DefaultValue("")]
		[IDReferenceProperty]
		public string For { get { return GetProperty<string>("For"); } set { ViewState["For"] = value; } }
		public override object GenericValue { get { return Text; } set { Text = (string)value; } }
		protected internal sealed override string SerializedValue { get { return Text; } set { Text = value; } }

		/// <summary>
		/// Depth-first search in child order. It returns the control itself if it is a TControl
		/// with CanReceiveFocus, otherwise the first match found inside its children, or null.
		/// Example: a panel holding a plain control and then a BaseEntityTextBox-derived box yields
		/// the box.
		/// </summary>
		Control GetFocusableControl(Control forControl) {
			var forControlTurbo = forControl as TControl;
			if (forControlTurbo != null && forControlTurbo.CanReceiveFocus) return forControlTurbo;
			foreach (var childControl in forControl.Controls) {
				var focusedControlInChild = GetFocusableControl((Control)childControl);
				if (focusedControlInChild != null) return focusedControlInChild;
			}
			return null;
		}

		protected override void AddAttributesToRender(HtmlTextWriter writer) {
			if (!string.IsNullOrEmpty(For)) {
				// If For names no control that can be found, no for attribute is written.
				var forControl = this.FindControlGlobal(For);
				if (forControl != null) {
					var focusableControl = GetFocusableControl(forControl);
					forControl = focusableControl ?? forControl;
					// When the named control contains nothing focusable, the for attribute is left
					// out rather than pointing at that control.
					if (focusableControl != null) writer.AddAttribute(HtmlTextWriterAttribute.For, forControl.ClientID);
				}
			}
			base.AddAttributesToRender(writer);
		}

		/// <summary>
		/// Writes nothing, because the label's value goes into its contents instead of an
		/// attribute.
		/// </summary>
		protected override void AddValueAttributes(HtmlTextWriter writer) { }

		protected override void RenderContents(HtmlTextWriter writer) {
			base.RenderContents(writer);
			writer.Write(Text);
			// In the designer an empty label shows its type name so it stays visible.
			if (IsDesignMode && string.IsNullOrEmpty(Text))
				writer.Write(GetType().Name);
		}

	}
}
