// Sets the element's width so that its whole box, padding and border included, is that many pixels.
Element.prototype.set_Width = function(pixels)
{
	var s = this.get_ComputedStyle();
	var extra = s.boxSizing == "border-box" ? 0 : CSS.GetNumericValue(s.paddingLeft) + CSS.GetNumericValue(s.paddingRight) + CSS.GetNumericValue(s.borderLeftWidth) + CSS.GetNumericValue(s.borderRightWidth);
	this.style.width = Math.max(0, pixels - extra) + "px";
};
