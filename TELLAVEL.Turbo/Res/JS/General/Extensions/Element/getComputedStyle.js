// The style the browser computed for the element.
Element.prototype.get_ComputedStyle = function()
{
	return window.getComputedStyle ? window.getComputedStyle(this, null) : this.currentStyle;
};
