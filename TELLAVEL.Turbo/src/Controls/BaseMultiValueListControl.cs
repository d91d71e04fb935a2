/*
 * A list control that holds several selected values. Value, Values, SelectedItems and
 * SelectedIndices all go through the one ListControlMultiPartValue made in the constructor, so
 * they are views of a single selection. Rendering marks each option whose value is in Values as
 * selected.
 */
using System;
using System.Runtime.Versioning;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;

namespace TELLAVEL.Turbo.Controls
{
	public abstract class BaseMultiValueListControl : BaseListControl, IMultiValueListControl
	{
		private ListControlMultiPartValue _mpv;

		public BaseMultiValueListControl()
		{
			_mpv = new ListControlMultiPartValue(this);
		}

		public override string Value
		{
			get { return _mpv.Value; }
			set { _mpv.Value = value; }
		}

		public List<string> Values
		{
			get { return _mpv.ValueList; }
		}

		public List<ListItem> SelectedItems
		{
			get { return _mpv.SelectedItems; }
		}

		public List<int> SelectedIndices
		{
			get { return _mpv.SelectedIndices; }
		}

		// HTML generation

		public override void RenderItemOption(HtmlTextWriter writer, ListItem item)
		{
			// Matching is by value, so every item that shares a selected value is marked.
			if(Values.Contains(item.Value))
			{
				writer.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
			}
			base.RenderItemOption(writer, item);
		}
	}
}
