/*
 * A complex list control that has a single selection. SelectedItem and SelectedIndex pass every
 * read and write to the shared SingleValueListControlCommon helpers, with this control as the
 * target.
 */
using System.Web.UI;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls
{
	public abstract class BaseComplexSingleValueListControl : BaseComplexListControl, ISingleValueListControl
	{
		public ListItem SelectedItem
		{
			get { return SingleValueListControlCommon.get_SelectedItem(this); }
			set { SingleValueListControlCommon.set_SelectedItem(this, value); }
		}
		public int SelectedIndex
		{
			get { return SingleValueListControlCommon.get_SelectedIndex(this); }
			set { SingleValueListControlCommon.set_SelectedIndex(this, value); }
		}
	}
}
