// Sets the element's opacity, from 0 (transparent) to 1.
Element.prototype.set_Opacity = function(value)
{
	this.style.opacity = value;
	this.style.filter = "alpha(opacity=" + Math.round(value * 100) + ")";
};
