// Stand-in for the maker's design-time library TELLAVEL.Win.Utils, written from 003's callers.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace TELLAVEL.Win.Utils.Design
{
	/// <summary>
	/// Edits a list of strings in a dialog; the strings offered, and whether others or duplicates are
	/// accepted, come from a <typeparamref name="P"/>.
	/// </summary>
	public class StringCollectionEditor<P> : UITypeEditor where P : IStringOptionsProvider, new()
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService edSvc = provider == null ? null : (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			if (edSvc == null)
				return base.EditValue(context, provider, value);

			StringOptions options = new P().GetOptions(context, provider);
			using (Form form = new Form() { Text = "Edit list", AcceptButton = new Button() { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom } })
			{
				ListBox list = new ListBox() { Dock = DockStyle.Fill };
				list.Items.AddRange(GetStringList(context, provider, value));
				ComboBox input = new ComboBox() { Dock = DockStyle.Top, DropDownStyle = options.CustomValueAllowed ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList };
				input.Items.AddRange(options.Options ?? new string[0]);
				Button add = new Button() { Text = "Add", Dock = DockStyle.Top };
				add.Click += delegate
				{
					string s = input.Text;
					if (!string.IsNullOrEmpty(s) && (options.DuplicatesAllowed || !list.Items.Cast<string>().Any(i => string.Equals(i, s, options.ValueComparison))))
						list.Items.Add(s);
				};
				Button remove = new Button() { Text = "Remove", Dock = DockStyle.Bottom };
				remove.Click += delegate
				{
					if (list.SelectedIndex >= 0)
						list.Items.RemoveAt(list.SelectedIndex);
				};
				form.Controls.AddRange(new Control[] { list, add, input, remove, (Button)form.AcceptButton });

				if (edSvc.ShowDialog(form) == DialogResult.OK)
					value = SetValue(context, provider, value, list.Items.Cast<string>().ToArray());
			}
			return value;
		}

		/// <summary>
		/// Gets the strings that the edited value holds.
		/// </summary>
		protected virtual string[] GetStringList(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			IEnumerable<string> strings = value as IEnumerable<string>;
			return strings == null ? new string[0] : strings.ToArray();
		}

		/// <summary>
		/// Makes the value to give back to the property from the edited strings: a new list, which
		/// the list properties' setters copy into their own.
		/// </summary>
		protected virtual object SetValue(ITypeDescriptorContext context, IServiceProvider provider, object value, string[] p)
		{
			return new List<string>(p);
		}
	}
}
