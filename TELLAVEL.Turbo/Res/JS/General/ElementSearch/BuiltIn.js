// ElementSearch through the browser's own querySelectorAll.
ElementSearch.Find = function(selector, root)
{
	if(String.IsNullOrEmpty(selector)) return [];
	var nodes = (root || document).querySelectorAll(selector), list = [];
	for(var i = 0; i < nodes.length; ++i) list.push(nodes[i]);
	return list;
};
