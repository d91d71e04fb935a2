// Removes every child node of the element.
Element.prototype.ClearChildNodes = function()
{
	while(this.firstChild != null) this.removeChild(this.firstChild);
};
