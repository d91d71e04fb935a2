// ElementSearch through the custom selector engine (FindPath), for IE6/7 and for pages that ask for
// it (CustomElementSearchEnabled).
ElementSearch.Find = function(selector, root)
{
	if(String.IsNullOrEmpty(selector)) return [];
	return new ElementSearch.FindPath(selector).Find(root || document);
};
