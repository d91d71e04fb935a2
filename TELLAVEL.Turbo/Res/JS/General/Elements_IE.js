// The variant for old Internet Explorer: the same members.
// $(id or element) gives the element; $$(id or element) gives the control object that stands for it
// (a complex control's own object, or what Elements.Resolve makes of the element; else the element).
function $(element)
{
	return typeof(element) == "string" ? document.getElementById(element) : element;
}
function $$(element)
{
	var e = $(element);
	if(e == null) return null;
	if(e.$$ == null && Elements.Resolve != null) Elements.Resolve(e);
	return e.$$ || e;
}
var Elements = {
	Resolve: null,
	GetByName: function(name)
	{
		return document.getElementsByName(name);
	}
};
