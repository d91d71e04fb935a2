/*
 * Designer ID lister that offers only ControlReferenceGroup controls, or subclasses of it,
 * searched with scope Both.
 */
using TELLAVEL.Turbo.Controls;

namespace TELLAVEL.Turbo.Design
{
    public class ControlReferenceGroupIdLister : BaseControlIdLister
    {
        protected override bool ControlMatches(System.Web.UI.Control c)
        {
            return c is ControlReferenceGroup;
        }

        protected override ControlIdListingScope Scope
        {
            get
            {
                return ControlIdListingScope.Both;
            }
        }
    }
}
