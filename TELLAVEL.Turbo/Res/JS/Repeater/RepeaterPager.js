// A pager of a repeater (the server's RepeaterPagerContainer, "<id>_P_T" at the top, "<id>_P_B" at
// the bottom): Render writes its buttons for the repeater's page; a click on a button goes to its
// page.
function RepeaterPager(repeater, element, position)
{
	var self = this;
	this._repeater = repeater;
	this._element = element;
	this._position = position;
	Events.Add(element, "click", function(e) { return self.OnClick(e); });
}
RepeaterPager.prototype.Render = function()
{
	var r = this._repeater, pager = r.get_Pager(), sb = new StringBuilder(), i;
	var hidden = pager.Size == 0 || r.get_NumPages() < pager.DisplayMode || (pager.Position & this._position) != this._position;
	this._element.style.display = hidden ? "none" : "";
	for(i = 0; i < RepeaterPageButton.Before.length; ++i) sb.Append(RepeaterPageButton.Before[i].Render(r, RepeaterPageButton.Before[i].GetIndex(r)));
	sb.Append("<span class=\"pages\">");
	for(i = r.get_PagesRange().get_Start(); i < r.get_PagesRange().get_End(); ++i) sb.Append(RepeaterPageButton.Normal.Render(r, i));
	sb.Append("</span>");
	for(i = 0; i < RepeaterPageButton.After.length; ++i) sb.Append(RepeaterPageButton.After[i].Render(r, RepeaterPageButton.After[i].GetIndex(r)));
	this._element.innerHTML = sb.ToString();
};
// The page of the clicked button: a page button's by its place among the pages, another's by its class.
RepeaterPager.prototype.OnClick = function(e)
{
	var r = this._repeater, a = e.target || e.srcElement, buttons = RepeaterPageButton.Before.concat(RepeaterPageButton.After), index = null, i;
	while(a != null && a != this._element && a.tagName != "A") a = a.parentNode;
	if(a == null || a == this._element) return true;
	if(a.parentNode.className == "pages")
	{
		for(i = 0; a.parentNode.childNodes[i] != a; ++i);
		index = r.get_PagesRange().get_Start() + i;
	}
	for(i = 0; i < buttons.length; ++i)
		if(a.className == buttons[i].CssClass) index = buttons[i].GetIndex(r);
	if(index != null && index != r.get_ActualPageIndex()) r.SetPage(index);
	if(e.preventDefault) e.preventDefault();
	return false;
};
