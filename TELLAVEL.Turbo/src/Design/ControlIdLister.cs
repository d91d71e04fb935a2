/*
 * Two designer ID listers: one offers only TControl instances and value containers, the other
 * offers every control except control references, special controls and the HtmlForm.
 */
using System.Drawing.Design;
using System.Web.UI;
using TELLAVEL.Turbo.Controls;
using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo.Design
{
    public class TurboControlIdLister : BaseControlIdLister
    {
        protected override bool ControlMatches(Control c)
        {
            return c is TControl || c is IValueControlContainer;
        }
    }

    public class ControlIdLister : BaseControlIdLister
    {
        protected override bool ControlMatches(Control c)
        {
            return !(c is IControlReference || c is BaseSpecialControl || c is System.Web.UI.HtmlControls.HtmlForm);
        }
    }
}
