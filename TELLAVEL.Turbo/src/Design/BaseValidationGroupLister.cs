/*
 * Base for design-time providers that list validation group names, starting from a given control.
 */
using System.Web.UI;

namespace TELLAVEL.Turbo.Design {
	public abstract class BaseValidationGroupLister {
		public abstract string[] GetValidationGroupList(Control startingPoint);
	}

}
