// Whether the element has the class name.
Element.prototype.HasClass = function(name)
{
	return (" " + this.className + " ").replace(/\s+/g, " ").indexOf(" " + name + " ") != -1;
};
