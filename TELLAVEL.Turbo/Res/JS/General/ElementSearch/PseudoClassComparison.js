// A test of an element's place among its siblings: :first-child or :last-child.
ElementSearch.PseudoClassComparison = function(name)
{
	this._name = name;
};
ElementSearch.PseudoClassComparison.prototype.Matches = function(element)
{
	var property = this._name == "first-child" ? "previousSibling" : this._name == "last-child" ? "nextSibling" : null;
	if(property == null) return false;
	for(var e = element[property]; e != null; e = e[property])
		if(e.nodeType == 1) return false;
	return true;
};
