/*
 * Designer id lister that offers only controls derived from BaseValueDisplayControl.
 */
using System.Web.UI;
using TELLAVEL.Turbo.Controls;

namespace TELLAVEL.Turbo.Design
{
	public class ValueDisplayControlIdLister : BaseControlIdLister
	{
		protected override bool ControlMatches(Control c)
		{
			return c is BaseValueDisplayControl;
		}
	}
}
