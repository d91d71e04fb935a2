/*
 * Implements SelectedItem and SelectedIndex for single-value list controls by mapping them to and
 * from the control's string Value. Item lookup uses Items.FindByValue, and the index comes from
 * scanning Options, with -1 meaning nothing is selected.
 */
using System;

namespace TELLAVEL.Turbo.Controls {
	public static class SingleValueListControlCommon {

		// ListControl properties

		public static ListItem get_SelectedItem<T>(T listControl) where T : BaseValueControl<string>, ISingleValueListControl {
			// Empty or null Value returns null without searching the items.
			if (string.IsNullOrEmpty(listControl.Value))
				return null;
			return listControl.Items.FindByValue(listControl.Value);
		}
		public static void set_SelectedItem<T>(T listControl, ListItem value) where T : BaseValueControl<string>, ISingleValueListControl {
			listControl.Value = (value != null) ? value.Value : null;
		}

		public static int get_SelectedIndex<T>(T listControl) where T : BaseValueControl<string>, ISingleValueListControl {
			var options = listControl.Options;
			// Returns the first option whose value equals Value using ordinal, case-sensitive
			// comparison, or -1 when none does.
			for (int i = 0; i < options.Length; i++)
				if (string.Equals(options[i].Value, listControl.Value))
					return i;
			return -1;
		}
		public static void set_SelectedIndex<T>(T listControl, int value) where T : BaseValueControl<string>, ISingleValueListControl {
			if (value == -1) {
				listControl.Value = null;
				return;
			}
			// Any index other than -1 must be within Options, or the array access throws.
			listControl.Value = listControl.Options[value].Value;
		}

	}

}
