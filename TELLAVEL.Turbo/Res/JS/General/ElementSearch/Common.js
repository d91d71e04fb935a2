// Finding elements by CSS selector: ElementSearch.Find(selector, root) gives the matching elements
// under root (the document with none) as an array; the BuiltIn or the Custom script sets it.
var ElementSearch = {
	Find: null,
	FindFirst: function(selector, root)
	{
		var list = ElementSearch.Find(selector, root);
		return list.length == 0 ? null : list[0];
	}
};
