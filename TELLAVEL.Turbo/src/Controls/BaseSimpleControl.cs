/*
 * Base for simple controls built on one HTML tag; it registers the base class's includes first,
 * then those SimpleControlCommon adds.
 */
using System.Runtime.Versioning;
using System.Web.UI;
using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo.Controls
{
	public abstract class BaseSimpleControl : TControl, ISimpleControl
	{
		public BaseSimpleControl(HtmlTextWriterTag tag)
			: base(tag)
		{
		}

		protected internal override void RegisterIncludes(IncludeCollection includes)
		{
			base.RegisterIncludes(includes);
			SimpleControlCommon.RegisterIncludes(this, includes);
		}
	}
}
