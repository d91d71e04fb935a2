/*
 * Builds designer drop-down options that list the client property names of the control being
 * edited. The control is found either directly or through a control reference.
 */
using TELLAVEL.Turbo.Controls;
using System.ComponentModel;
using System.Linq;
using TELLAVEL.Win.Utils.Design;
using System;

namespace TELLAVEL.Turbo.Design
{
    public class PropertiesOptionsProvider : IStringOptionsProvider
    {
        public StringOptions GetOptions(ITypeDescriptorContext context, IServiceProvider provider)
        {
            StringOptions so = new StringOptions();

            TControl tc = context.Instance as TControl;
            if(tc == null)
            {
                IControlReference icr = context.Instance as IControlReference;
                // Falls back to the control behind a reference when the edited object is not
                // itself a TControl.
                if (icr != null)
                    tc = icr.Control as TControl;
            }
            
            if(tc != null)
            {
                // Only the fixed property names can be picked: no custom values and no duplicates.
                // When no control is resolved, an empty default StringOptions is returned.
                so.Options = tc.ClientProperties.Keys.ToArray();
                so.CustomValueAllowed = false;
                so.DuplicatesAllowed = false;
            }
            return so;
        }
    }
}
