/*
 * A numbered page button of a Repeater pager. Its Index is set through SetIndex and stays 0 until
 * then. It has no CSS class of its own and adds the "selected" class when Selected.
 */
using System;
using System.Web.UI;

namespace TELLAVEL.Turbo.Controls {

	public class RepeaterPageButtonNormal : BaseRepeaterPageButton {
		int _index;
		internal RepeaterPageButtonNormal(Repeater repeater) : base(repeater) { }
		public override PagerElement PagerElement { get { return PagerSettings.Normal; } }
		public override int Index { get { return _index; } }
		public override string CssClass { get { return null; } }
		public void SetIndex(int index) { _index = index; }
		protected override void AddAttributesToRender(HtmlTextWriter writer) {
			base.AddAttributesToRender(writer);
			// Added after the base attributes.
			if (Selected) writer.AddAttribute(HtmlTextWriterAttribute.Class, "selected");
		}
	}
}
