// A repeater's pager settings as the server writes them (PagerSettings.cs, defaults left out): the
// buttons' elements, S page size (0: no paging), B number of page buttons, O position (flags:
// 1 top, 2 bottom), M display mode (the pages it takes to show), H the buttons' href.
function PagerSettings(value)
{
	value = value || {};
	this.First = new PagerElement("<<").Deserialize(value.F || {});
	this.Previous = new PagerElement("<").Deserialize(value.P || {});
	this.PreviousGroup = new PagerElement("...").Deserialize(value.PG || {});
	this.Normal = new PagerElement("##PageIndex##").Deserialize(value.R || {});
	this.NextGroup = new PagerElement("...").Deserialize(value.NG || {});
	this.Next = new PagerElement(">").Deserialize(value.N || {});
	this.Last = new PagerElement(">>").Deserialize(value.L || {});
	this.Size = value.S || 0;
	this.ButtonCount = value.B == null ? 10 : value.B;
	this.Position = value.O == null ? 1 : value.O;
	this.DisplayMode = value.M || 0;
	this.ButtonHref = value.H || null;
}
