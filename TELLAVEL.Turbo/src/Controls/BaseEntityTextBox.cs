/*
 * Edits a value of type T through a child TextBox, with subclasses converting the value to text
 * and back. Empty text reads as default(T), and default(T) writes as empty text, so the converters
 * never see those cases. Text exposes the raw box content without conversion.
 */
using System.Drawing.Design;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using TELLAVEL.DotNetUtils;
using TELLAVEL.JSON;
using TELLAVEL.Turbo.Design;
using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo.Controls {
	public abstract class BaseEntityTextBox<T> : BaseEntityControl<T, TextBox> {

		protected abstract string GetValueText(T value);
		protected abstract T ResolveValue(string text);
		public override T Value {
			get { return string.IsNullOrEmpty(Child.Value) ? default(T) : ResolveValue(Child.Value); }
			set { Child.Value = object.Equals(value, default(T)) ? "" : GetValueText(value); }
		}
		public sealed override bool CanReceiveFocus { get { return true; } }
		public override string Text { get { return Child.Value; } set { Child.Value = value; } }

	}

}
