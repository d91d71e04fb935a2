/*
 * Collection of PageEvent controls that mirrors each addition and removal into the current TPage's
 * AllPageEventsList. When no page is current, only the collection itself changes.
 */
using System.Collections.Generic;
using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo.Controls
{
	public class PageEventCollection : ControlCollection<PageEvent>
	{
		public PageEventCollection(System.Web.UI.Control owner)
			: base(owner)
		{ }

		protected override void OnItemAdded(PageEvent item)
		{
			base.OnItemAdded(item);

			if (TPage.Current != null)
			{
				TPage.Current.AllPageEventsList.Add(item);
			}
		}

		protected override void OnItemRemoved(PageEvent item)
		{
			base.OnItemRemoved(item);

			if (TPage.Current != null)
			{
				TPage.Current.AllPageEventsList.Remove(item);
			}
		}
	}
}
