/*
 * Designer drop-down editor that lists the validation groups available around the edited web
 * control. Picking a group writes its name as the new value. It needs the Windows Forms editor
 * service, and falls back to the base editor when that service or a web control instance is
 * missing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Web.UI.WebControls;
using System.Windows.Forms.Design;
using System.Linq;
using TELLAVEL.Turbo.Controls;

namespace TELLAVEL.Turbo.Design
{
    public class ValidationGroupEditor : UITypeEditor
    {
        /// <summary>
        /// Held in a field so that the selection handler can close the drop-down opened by
        /// EditValue.
        /// </summary>
        IWindowsFormsEditorService _edSvc;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Get the edit service object.
            _edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            System.Web.UI.Control control = context.Instance as System.Web.UI.Control;
            if (_edSvc != null && control != null)
            {
                //create a surface to draw the list into (borrow from listbox)
                System.Windows.Forms.ListBox lb = new System.Windows.Forms.ListBox();

                // Selecting an entry closes the drop-down, which lets the DropDownControl call
                // return.
                lb.SelectedIndexChanged += new EventHandler(lb_SelectedIndexChanged);

                //populate listbox items from validation groups
                lb.Items.AddRange(GetLister().GetValidationGroupList(control));

                // Blocks until the drop-down is closed.
                _edSvc.DropDownControl(lb);
                // If the list is dismissed with no selection, the original value is kept.
                if (!string.IsNullOrEmpty(lb.Text))
                    value = lb.Text;
                
                //cleanup
                lb.Dispose();

                return value;

            }

            // Reached when there is no editor service or the instance is not a web control.
            return base.EditValue(context, provider, value);
        }

        void lb_SelectedIndexChanged(object sender, EventArgs e)
        {
            _edSvc.CloseDropDown();
        }

        /// <summary>
        /// Virtual so that a subclass can supply a different group lister.
        /// </summary>
        protected virtual BaseValidationGroupLister GetLister()
        {
            return new ValidationGroupLister();
        }
    }
}
