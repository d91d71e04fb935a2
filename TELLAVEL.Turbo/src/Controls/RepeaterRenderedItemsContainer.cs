/*
 * Renders the repeater's entries on the server when enabled, using the edit template in edit
 * display and the view template otherwise, then renders its own child controls.
 */
using System.Drawing.Design;
using System.Web.UI;
using TELLAVEL.DotNetUtils;
using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo.Controls
{
    public class RepeaterRenderedItemsContainer : BaseRepeaterControl
    {
        public override void RenderControl(HtmlTextWriter writer)
        {
            if (Owner.EnableServerRender)
            {
                var t = Owner.DisplayEdit ? Owner.EditItem : Owner.ViewItem;
                DoRender(writer, t);
            }

            base.RenderControl(writer);
        }

        internal RepeaterRenderedItemsContainer(Repeater owner)
            : base(owner)
        {
        }

        protected IRepeaterEntries Entries
        {
            get { return Owner.Value.Entries; }
        }

        protected virtual void DoRender(HtmlTextWriter writer, MultipleInstanceTemplate t)
        {
            IntRange entriesRange = Owner.EnsureEntriesLoaded(Owner.EntriesRange);
            // Binding uses the index relative to the first loaded entry and the render ID the
            // index within the range, e.g. range 10 to 13 with FirstIndex 10 binds entries 0, 1, 2
            // under IDs "0", "1", "2".
            for (int i = entriesRange.Start; i < entriesRange.End; i++)
            {
                Owner.BindDataToItem(t, Owner.Value.Entries, i - Owner.Value.FirstIndex);
                t.Render(writer, (i - entriesRange.Start).ToString());
            }
        }
    }
}
