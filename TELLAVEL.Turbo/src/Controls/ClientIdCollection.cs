/*
 * Keeps TPage.Current.AllClientIds in step with this collection. Every BaseClientId added here is
 * also added to that page-wide list, and every one removed is removed from it. When there is no
 * current page, only the collection itself changes.
 */
using System.Collections.Generic;
using System.Web.UI;

namespace TELLAVEL.Turbo.Controls
{
    public class ClientIdCollection : ControlCollection<BaseClientId>
    {
        public ClientIdCollection(Control owner)
            : base(owner)
        {
        }

        protected override void OnItemAdded(BaseClientId item)
        {
            base.OnItemAdded(item);
            if (TPage.Current != null)
                TPage.Current.AllClientIds.Add(item);
        }

        protected override void OnItemRemoved(BaseClientId item)
        {
            base.OnItemRemoved(item);
            if (TPage.Current != null)
                TPage.Current.AllClientIds.Remove(item);
        }
    }
}
