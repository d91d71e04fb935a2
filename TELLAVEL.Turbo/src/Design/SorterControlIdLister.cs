/*
 * Narrows a control-ID lister to this library's Button, Link and LinkButton controls; the is
 * checks also accept their subclasses.
 */
using System.Web.UI;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Web.UI.Design;
using System.Web.UI.WebControls;
using TELLAVEL.Turbo.Controls;

namespace TELLAVEL.Turbo.Design
{
    public class SorterControlIdLister : BaseControlIdLister
    {
        #region implementation

        protected override bool ControlMatches(System.Web.UI.Control c)
        {
            return c is TELLAVEL.Turbo.Controls.Button || c is TELLAVEL.Turbo.Controls.Link || c is TELLAVEL.Turbo.Controls.LinkButton;
        }
        #endregion
    }
}
