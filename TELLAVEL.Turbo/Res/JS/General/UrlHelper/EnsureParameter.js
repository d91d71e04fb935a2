// The URL with the parameter set to the value (as the server's UrlHelper.EnsureParameter): its
// first occurrence replaced, else added after "?" or "&".
UrlHelper.EnsureParameter = function(url, name, value)
{
	var m = new RegExp("[?&]" + RegExp.Escape(name) + "=([^&#]*)").exec(url);
	if(m != null)
	{
		var start = m.index + m[0].length - m[1].length;
		return url.substring(0, start) + value + url.substring(start + m[1].length);
	}
	return url + (url.indexOf("?") == -1 ? "?" : "&") + name + "=" + value;
};
