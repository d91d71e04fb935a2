/*
 * Designer-expandable style options for a grid item, with two flags, GridFirst and SameRow, that
 * default to false. Changes are reported to the parent property.
 */
using System.ComponentModel;

namespace TELLAVEL.Turbo.Controls
{
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class GridItemOptions : StyledElement
	{
		public GridItemOptions()
			: base()
		{
			GridFirst = false;
			SameRow = false;
		}
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		public bool GridFirst { get; set; }
		[NotifyParentProperty(true)]
		[DefaultValue(false)]
		public bool SameRow { get; set; }
	}
}
