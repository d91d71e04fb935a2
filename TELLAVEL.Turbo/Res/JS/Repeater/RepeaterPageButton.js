// The buttons of a repeater's pager, in their order (the server's RepeaterPagerContainer and
// BaseRepeaterPageButton): each its class, its element of the pager settings, the page it goes to
// and whether it counts as selected (no link; the group buttons then hidden).
function RepeaterPageButton(cssClass, element, getIndex, getSelected)
{
	this.CssClass = cssClass;
	this.Element = element;
	this.GetIndex = getIndex;
	this.GetSelected = getSelected || function(r, i) { return i == r.get_ActualPageIndex(); };
}
RepeaterPageButton.Before = [
	new RepeaterPageButton("first", "First", function(r) { return 0; }),
	new RepeaterPageButton("previous", "Previous", function(r) { return Math.max(0, r.get_ActualPageIndex() - 1); }),
	new RepeaterPageButton("previous_group", "PreviousGroup",
		function(r) { return Math.max(0, r.get_ActualPageIndex() - r.get_Pager().ButtonCount); },
		function(r) { return r.get_PagesRange().get_Start() == 0; })
];
RepeaterPageButton.After = [
	new RepeaterPageButton("next_group", "NextGroup",
		function(r) { return Math.min(r.get_NumPages() - 1, r.get_ActualPageIndex() + r.get_Pager().ButtonCount); },
		function(r) { return r.get_PagesRange().get_End() == r.get_NumPages(); }),
	new RepeaterPageButton("next", "Next", function(r) { return Math.min(r.get_NumPages() - 1, r.get_ActualPageIndex() + 1); }),
	new RepeaterPageButton("last", "Last", function(r) { return r.get_NumPages() - 1; })
];
RepeaterPageButton.Normal = new RepeaterPageButton("", "Normal", null);
// The button's markup for the page with that index.
RepeaterPageButton.prototype.Render = function(r, index)
{
	var pager = r.get_Pager(), element = pager[this.Element], selected = this.GetSelected(r, index), sb = new StringBuilder("<a");
	if(!selected) sb.Append(" href=\"").Append((element.H || pager.ButtonHref || " ").Replace("##PageIndex##", String(index + 1))).Append("\"");
	var style = (element.V ? "" : "display:none;") + (selected && this.CssClass.indexOf("group") != -1 ? "visibility:hidden;" : "");
	if(style != "") sb.Append(" style=\"").Append(style).Append("\"");
	var cssClass = this.CssClass || (selected ? "selected" : "");
	if(cssClass != "") sb.Append(" class=\"").Append(cssClass).Append("\"");
	return sb.Append(">").Append(element.Render(index)).Append("</a>").ToString();
};
