// Stand-in for the maker's design-time library TELLAVEL.Win.Utils, written from 003's callers.
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace TELLAVEL.Win.Utils.Design
{
	/// <summary>
	/// Edits the properties of a read-only sub-object (an event, a pager element ...) in a property grid
	/// of its own; the object is changed in place.
	/// </summary>
	public class PropertyEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService edSvc = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (edSvc == null || value == null)
				return base.EditValue(context, provider, value);

			if (context != null)
				context.OnComponentChanging();
			using (Form form = new Form())
			{
				form.Text = context != null && context.PropertyDescriptor != null ? context.PropertyDescriptor.Name : value.GetType().Name;
				form.Controls.Add(new PropertyGrid() { Dock = DockStyle.Fill, SelectedObject = value });
				edSvc.ShowDialog(form);
			}
			// The same instance comes back, so the designer is told that it changed.
			if (context != null)
				context.OnComponentChanged();
			return value;
		}
	}
}
