/*
 * Builds designer options listing the validation groups found for the edited web control. Custom
 * names may still be typed in.
 */
using System.ComponentModel;
using TELLAVEL.Turbo.Controls;
using TELLAVEL.Win.Utils.Design;
using System;

namespace TELLAVEL.Turbo.Design
{
    public class ValidationGroupOptionsProvider : IStringOptionsProvider
    {
        public StringOptions GetOptions(ITypeDescriptorContext context, IServiceProvider provider)
        {
            // Names not in the list are allowed, duplicates are not, and comparison is
            // culture-sensitive.
            StringOptions so = new StringOptions()
            {
                DuplicatesAllowed = false, 
                CustomValueAllowed = true, 
                ValueComparison = StringComparison.CurrentCulture
            };

            System.Web.UI.Control control = context.Instance as System.Web.UI.Control;            
            // For an instance that is not a web control, the options are left unset.
            if(control != null)
                so.Options = GetLister().GetValidationGroupList(control);

            return so;
        }

        protected virtual BaseValidationGroupLister GetLister()
        {
            return new ValidationGroupLister();
        }
    }
}
