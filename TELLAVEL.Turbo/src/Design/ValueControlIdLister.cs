/*
 * Designer id lister that offers only controls derived from BaseValueControl.
 */
using System.Web.UI;
using TELLAVEL.Turbo.Controls;

namespace TELLAVEL.Turbo.Design
{
	public class ValueControlIdLister : BaseControlIdLister
	{
		protected override bool ControlMatches(Control c)
		{
			return c is BaseValueControl;
		}
	}
}
