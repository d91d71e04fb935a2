// Removes a class name from the element's classes.
Element.prototype.RemoveClass = function(name)
{
	var names = this.className.split(/\s+/), kept = [];
	for(var i = 0; i < names.length; ++i)
		if(names[i] != name && names[i] != "") kept.push(names[i]);
	this.className = kept.join(" ");
};
