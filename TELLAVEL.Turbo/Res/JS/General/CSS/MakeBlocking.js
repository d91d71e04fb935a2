// Makes an element that covers the window block it in IE6/7: it gets layout (which its opacity
// filter needs there) and, in IE6, which has no fixed position, covers the whole document.
CSS.MakeBlocking = function(element)
{
	element.style.zoom = 1;
	if(Browser.IE && Browser.Version < 7)
	{
		var root = document.documentElement;
		element.style.position = "absolute";
		element.style.width = Math.max(root.scrollWidth, root.clientWidth) + "px";
		element.style.height = Math.max(root.scrollHeight, root.clientHeight) + "px";
	}
};
