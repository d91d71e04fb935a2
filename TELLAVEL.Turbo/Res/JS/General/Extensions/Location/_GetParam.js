// The (decoded) value of the parameter in a query string ("a=1&b=2", a leading "?" or "#" allowed),
// or null when it has none.
location._GetParam = function(text, name)
{
	var m = new RegExp("(^|[?&#])" + RegExp.Escape(name) + "=([^&#]*)").exec(text);
	return m == null ? null : decodeURIComponent(m[2]);
};
