/*
 * Renders a page of a grouped repeater's entries as nested groups, each wrapped in its grouping's
 * header and footer. DoRender first builds a tree of EntryGroup objects by passing each entry
 * index to DoGroup, which places the entry in one group per grouping level. The private DoRender
 * then walks that tree depth-first. It binds and renders each header, the item template for
 * entries at the deepest level, and then the footer. When no grouping is enabled, the base
 * rendering is used unchanged.
 */
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using TELLAVEL.DotNetUtils;
using TELLAVEL.Win.Utils.Design;
using TELLAVEL.Turbo.Controls;
using System.Linq;
namespace TELLAVEL.Turbo.Controls {
public class GroupedRepeaterRenderedItemsContainer : RepeaterRenderedItemsContainer, ISubComponent<GroupedRepeater> {
   public GroupedRepeater Owner { get { return (GroupedRepeater)base.Owner; } }
   internal GroupedRepeaterRenderedItemsContainer(GroupedRepeater owner)
      : base(owner) {
   }
   protected override void DoRender(HtmlTextWriter writer, MultipleInstanceTemplate t) {
      var grouping = Owner.GetEnabledGroupings().ToArray();
      if (grouping.Any()) {
         var groups = new List<EntryGroup<int>>();
         // Entries are visited in order, so groups and the entries inside them keep first-seen
         // order.
         // Only the page's entries are grouped (GroupedPagingMode.PageEntriesThenGroup).
         var range = Owner.EnsureEntriesLoaded(Owner.EntriesRange);
         // The range bounds are shifted by Value.FirstIndex to give positions in the loaded
         // entries, e.g. range 20..30 with FirstIndex 20 visits iEntry 0 to 9.
         for (int iEntry = range.Start - Owner.Value.FirstIndex; iEntry < range.End - Owner.Value.FirstIndex; iEntry++) {
            DoGroup(grouping, groups, iEntry, 0);
         }
         // The running item counter only numbers rendered items across groups, and its final value
         // is not needed here.
         int dummy = 0;
         DoRender(grouping, writer, t, groups, 0, ref dummy, new int[grouping.Length]);
      }
      else {
         // no grouping
         base.DoRender(writer, t);
      }
   }

   /// <summary>
   /// Each recursion goes one grouping level deeper, so an entry joins exactly one group per level,
   /// and a parent group's Entries hold every entry of its subgroups.
   /// </summary>
   private void DoGroup(RepeaterGrouping[] groupings, List<EntryGroup<int>> groups, int iEntry, int iGrouping) {
      var g = groupings[iGrouping];
      var grp = DoGroup_FindExisting(groups, iEntry, g);
      if (grp == null) {
         grp = new EntryGroup<int>();
         groups.Add(grp);
      }

      grp.Entries.Add(iEntry);

      if (iGrouping < groupings.Length - 1) {
         DoGroup(groupings, grp.SubGroups, iEntry, iGrouping + 1);
      }
   }

   EntryGroup<int> DoGroup_FindExisting(List<EntryGroup<int>> groups, int iEntry, RepeaterGrouping grouping) {
      EntryGroup<int> grp = null;
      foreach (var g in groups) {
         // A group is matched by comparing with its first entry only; no group is ever empty,
         // because an entry is added right after a group is created.
         var iOtherEntry = g.Entries[0];
         if (grouping.EntriesEqual(Entries, iEntry, iOtherEntry)) {
            grp = g;
            break;
         }
      }
      return grp;
   }

   /// <summary>
   /// Header and footer IDs take as a suffix the group's number among all groups of its grouping,
   /// counted in nGroups, so groups under different parents differ too.
   /// </summary>
   private void DoRender(RepeaterGrouping[] groupings, HtmlTextWriter writer, MultipleInstanceTemplate itemTemplate, List<EntryGroup<int>> groups, int iGrouping, ref int nEntries, int[] nGroups) {
      var g = groupings[iGrouping];
      for (int iGrp = 0; iGrp < groups.Count; iGrp++) {
         var grp = groups[iGrp];
         // nGroups is shared across the whole recursion, e.g. two parents with two subgroups each
         // number those subgroups 0, 1, 2, 3.
         int nGroup = nGroups[iGrouping]++;
         // DoBind receives iGrp, the group's position within its parent's list, not the running
         // nGroup.
         g.DoBind(Entries, iGrp, grp);
         g.Header.Render(writer, g.Header.Container.ID + "$" + nGroup);

         if (iGrouping < groupings.Length - 1) {
            DoRender(groupings, writer, itemTemplate, grp.SubGroups, iGrouping + 1, ref nEntries, nGroups);
         }
         else {
            foreach (int iEntry in grp.Entries) {
               Owner.BindDataToItem(itemTemplate, Owner.Value.Entries, iEntry);
               // nEntries runs across all leaf groups, so item IDs follow render order rather than
               // entry index.
               itemTemplate.Render(writer, nEntries.ToString());
               nEntries++;
            }
         }
         g.Footer.Render(writer, g.Footer.Container.ID + "$" + nGroup);
      }
   }
}
}
