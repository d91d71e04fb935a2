using System.Linq;
using System.ComponentModel;
using System.Web.UI;
namespace TELLAVEL.Turbo
{
	/// <summary>
	/// Defines the base class for all Turbo Controls that are not HTML/UI elements (e.g. container controls are <b>not</b> Special Controls). Special Controls render nothing themselves, and the <see cref="ClientIDMode"/> of the control is always <b>AutoID</b>.
	/// </summary>
	[ParseChildren(true)]
	[PersistChildren(false)]
	public abstract class BaseSpecialControl : BaseControl
	{

		// Hide fields from Designer
		/// <summary>
		/// Gets or sets the value that indicates whether a server control is rendered as UI on the page.
		/// </summary>
		/// <returns>true if the control is visible; otherwise, false. The default is true.</returns>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override bool Visible {
			// Passes straight through to the base; the override exists only so the attributes
			// above can hide Visible from the designer and IntelliSense.
			get {
				return base.Visible;
			}
			set {
				base.Visible = value;
			}
		}
		/// <summary>
		/// Renders nothing; special controls have no markup of their own.
		/// </summary>
		/// <param name="writer">The <see cref="T:System.Web.UI.HtmlTextWriter"/> object that would receive the server control content.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public sealed override void RenderControl(HtmlTextWriter writer) {
		}

		// ClientIDMode
		/// <summary>
		/// Defines how the ClientID gets generated. The <see cref="BaseSpecialControl"/> forces this property to always be <see cref="ClientIDMode.AutoID"/>.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override ClientIDMode ClientIDMode {
			// Always AutoID, whatever was assigned, so generated client IDs stay stable for
			// controls that emit no markup.
			get {
				return ClientIDMode.AutoID;
			}
			// Assignments are ignored on purpose; the getter never reflects them.
			set {

			}
		}
	}

	/// <summary>
	/// Defines the base class for all Turbo Controls that are not HTML/UI elements, and whose ID is hidden from the designer.
	/// </summary>
	public abstract class BaseSpecialControlNoId : BaseSpecialControl
	{
		/// <summary>
		/// Gets or sets the programmatic identifier assigned to the server control. Hidden from the designer.
		/// </summary>
		/// <returns>The programmatic identifier assigned to the control.</returns>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[ParenthesizePropertyName(true)]
		[Themeable(false)]
		[MergableProperty(false)]
		[Filterable(false)]
		public override string ID {
			// Only re-exposes the base ID so the attributes above can keep it out of the designer
			// and theme processing.
			get {
				return base.ID;
			}
			set {
				base.ID = value;
			}
		}
	}
}
