// Calls the action for the element and each element inside it, in document order; an action that
// returns false keeps it from the element's children.
Element.prototype.PerformRecursive = function(action)
{
	if(action(this) === false) return;
	var children = [];
	for(var c = this.firstChild; c != null; c = c.nextSibling)
		if(c.nodeType == 1) children.push(c);
	for(var i = 0; i < children.length; ++i) $(children[i]).PerformRecursive(action);
};
