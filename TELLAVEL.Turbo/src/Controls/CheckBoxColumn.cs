/*
 * Grid column for a field shown as a Label in view mode and a CheckBox in edit mode; each control
 * is bound to the column's Data and added to the cell container.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using TELLAVEL.Turbo.Controls;

namespace TELLAVEL.Turbo.Controls
{
    public class CheckBoxColumn : BaseDataColumn
    {
        public override void CreateViewItem(Control container, Grid owner)
        {
            // Without an explicit Id, one is derived from the field name with non-word characters
            // stripped and stored back, e.g. field "Is Active" gives "lblIsActive".
            if (string.IsNullOrEmpty(ViewControl.Id))
                ViewControl.Id = "lbl" + System.Text.RegularExpressions.Regex.Replace(Data.Field, "[^\\w]", "");

            var c = new Label
            {
                ID = ViewControl.Id,
                CssClass = ViewControl.CssClass                
            };

            c.Data.Set(Data);
            c.Attributes["style"] = ViewControl.Style;

            container.Controls.Add(c);
        }

        public override void CreateEditItem(Control container, Grid owner)
        {
            // Same derivation with the "chk" prefix, e.g. "Is Active" gives "chkIsActive".
            if (string.IsNullOrEmpty(EditControl.Id))
                EditControl.Id = "chk" + System.Text.RegularExpressions.Regex.Replace(Data.Field, "[^\\w]", "");

            var c = new CheckBox
            {
                ID = EditControl.Id,
                CssClass = EditControl.CssClass
            };

            c.Data.Set(Data);
            c.Attributes["style"] = EditControl.Style;

            container.Controls.Add(c);
        }

        protected void CreateValidators(Control container, TControl field)
        {
        }
    }
}
