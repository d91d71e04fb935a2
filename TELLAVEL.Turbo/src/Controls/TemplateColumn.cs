/*
 * Fills a grid cell by instantiating the column's view or edit template into the container the
 * grid hands over. Both templates come from inner markup properties. A column without the needed
 * template leaves the cell empty, and the owner grid is not consulted.
 */
using System.ComponentModel;
using System.Web.UI;

namespace TELLAVEL.Turbo.Controls
{
	/// <summary>
	/// A grid column whose cells are the markup of its templates.
	/// </summary>
	public class TemplateColumn : BaseGridColumn
	{
		[Browsable(false)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TemplateContainer(typeof(Control))]
		public ITemplate ViewTemplate { get; set; }

		[Browsable(false)]
		[PersistenceMode(PersistenceMode.InnerProperty)]
		[TemplateContainer(typeof(Control))]
		public ITemplate EditTemplate { get; set; }

		public override void CreateViewItem(Control container, Grid owner)
		{
			if (ViewTemplate != null)
				ViewTemplate.InstantiateIn(container);
		}

		public override void CreateEditItem(Control container, Grid owner)
		{
			if (EditTemplate != null)
				EditTemplate.InstantiateIn(container);
		}
	}
}
