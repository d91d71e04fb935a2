// Sets the element's height so that its whole box, padding and border included, is that many pixels.
Element.prototype.set_Height = function(pixels)
{
	var s = this.get_ComputedStyle();
	var extra = s.boxSizing == "border-box" ? 0 : CSS.GetNumericValue(s.paddingTop) + CSS.GetNumericValue(s.paddingBottom) + CSS.GetNumericValue(s.borderTopWidth) + CSS.GetNumericValue(s.borderBottomWidth);
	this.style.height = Math.max(0, pixels - extra) + "px";
};
