/*
 * Supplies designer drop-down lists of control IDs. PostScenarioIdLister lists PostScenario
 * controls in both listing scopes and adds the page's empty scenario ID. ControlIdOptionsProvider
 * runs a lister of the given type for the component being edited.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TELLAVEL.Turbo.Design
{
    public class PostScenarioIdLister : BaseControlIdLister
    {

        protected override bool ControlMatches(System.Web.UI.Control c)
        {
            return c is TELLAVEL.Turbo.Controls.PostScenario;
        }

        /// <summary>
        /// After the base listing, the empty scenario ID is placed first unless the list already
        /// holds it, so it never appears twice.
        /// </summary>
        protected override void AddIds(List<string> res, System.Web.UI.Control startingPoint)
        {
            base.AddIds(res, startingPoint);
            if (!res.Contains(TPage.EmptyPostScenarioId))
            {
                res.Insert(0, TPage.EmptyPostScenarioId);
            }
        }

        protected override ControlIdListingScope Scope
        {
            get
            {
                return ControlIdListingScope.Both;
            }
        }
    }

    public class ControlIdOptionsProvider<T> : TELLAVEL.Win.Utils.Design.IStringOptionsProvider
    where T : BaseControlIdLister, new()
    {
        public TELLAVEL.Win.Utils.Design.StringOptions GetOptions(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider)
        {
            TELLAVEL.Win.Utils.Design.StringOptions options = new TELLAVEL.Win.Utils.Design.StringOptions();
            options.DuplicatesAllowed = false;

            // When the edited instance is not a web control, the options come back with duplicates
            // disallowed and no option list set.
            System.Web.UI.Control sender = context.Instance as System.Web.UI.Control;
            if (sender != null)
            {
                T idLister = new T();
                string[] ids = idLister.GetControlIdList(sender);
                options.Options = ids;
            }
            return options;
        }
    }

}
