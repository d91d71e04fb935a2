// Adds a class name to the element's classes, once.
Element.prototype.AddClass = function(name)
{
	var names = this.className == "" ? [] : this.className.split(/\s+/);
	if(!names.Contains(name)) names.push(name);
	this.className = names.join(" ");
};
