using System.Web.UI;
using TELLAVEL.Web.Utils;
using System.ComponentModel.Design;
using TELLAVEL.Turbo.Controls;
namespace TELLAVEL.Turbo.Design
{
	/// <summary>
	/// A <see cref="BaseControlIdLister"/> that targets <see cref="TControl">controls that can receive focus</see>.
	/// </summary>
	public class FocusableControlIdLister : BaseControlIdLister
	{
		/// <summary>
		/// Determines whether the specified control is a <see cref="TControl">control that can receive focus</see>.
		/// </summary>
		/// <param name="c">The control to examine.</param>
		/// <returns>
		/// 	<c>true</c> if the specified control matches; otherwise, <c>false</c>.
		/// </returns>
		protected override bool ControlMatches(Control c) {
			// Only TControl instances are considered; any other control type never appears in the
			// list, whatever it could do.
			return c is TControl && ((TControl) c).CanReceiveFocus;
		}
	}
}
