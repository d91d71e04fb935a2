// Whether the user may select the element's text (false: dragging over it selects nothing).
Element.prototype.set_SelectionEnabled = function(enabled)
{
	var value = enabled ? "" : "none";
	this.style.userSelect = value;
	this.style.webkitUserSelect = value;
	this.style.MozUserSelect = value;
	this.onselectstart = enabled ? null : function() { return false; };
	this.unselectable = enabled ? "off" : "on";
};
