/*
 * Adds two ItemElement settings to a grid column, one for the control shown in view cells and one
 * for edit cells, each created once and exposed read-only.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using TELLAVEL.Turbo.Design;
using System.Drawing.Design;

namespace TELLAVEL.Turbo.Controls
{
    public abstract class BasePresetColumn : BaseGridColumn
    {
        ItemElement _viewControl = new ItemElement();
        ItemElement _editControl = new ItemElement();

        #region properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ItemElement ViewControl { get { return _viewControl; } }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ItemElement EditControl { get { return _editControl; } }

        #endregion
    }
}
