// Hides (hidden true) or shows again the windowed elements (select, object) that IE6 draws above
// every other element, except those inside the container.
CSS.HideWindowedElements = function(hidden, container)
{
	var tags = ["select", "object"];
	for(var t = 0; t < tags.length; ++t)
	{
		var list = document.getElementsByTagName(tags[t]);
		for(var i = 0; i < list.length; ++i)
		{
			var inside = false;
			for(var e = list[i]; e != null && !inside; e = e.parentNode) inside = e == container;
			list[i].style.visibility = hidden && !inside ? "hidden" : "";
		}
	}
};
