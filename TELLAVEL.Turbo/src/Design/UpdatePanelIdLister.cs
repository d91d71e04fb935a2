/*
 * Design-time lister of UpdatePanel control IDs, matching UpdatePanel instances and using the Both
 * listing scope.
 */
using TELLAVEL.Turbo.Controls;
namespace TELLAVEL.Turbo.Design
{
    public class UpdatePanelIdLister : BaseControlIdLister
    {
        protected override bool ControlMatches(System.Web.UI.Control c)
        {
            return c is UpdatePanel;
        }

        protected override ControlIdListingScope Scope
        {
            get { return ControlIdListingScope.Both; }
        }
    }
}
