// Sends a request and hands the answer's text and status to the callback.
var Ajax = {
	// data: an object of names and values (each value a string, or an array of strings).
	Encode: function(data)
	{
		var sb = new StringBuilder(), first = true;
		for(var name in data)
		{
			var values = data[name] instanceof Array ? data[name] : [data[name]];
			for(var i = 0; i < values.length; ++i)
			{
				if(values[i] == null) continue;
				if(!first) sb.Append("&");
				sb.Append(encodeURIComponent(name)).Append("=").Append(encodeURIComponent(values[i]));
				first = false;
			}
		}
		return sb.ToString();
	},
	Send: function(verb, url, data, callback)
	{
		var xhr = new XMLHttpRequest(), body = Ajax.Encode(data);
		if(verb == "GET")
		{
			url += (url.indexOf("?") == -1 ? "?" : "&") + body;
			body = null;
		}
		xhr.open(verb, url, true);
		if(body != null) xhr.setRequestHeader("Content-Type", "application/x-www-form-urlencoded; charset=utf-8");
		xhr.onreadystatechange = function()
		{
			if(xhr.readyState == 4) callback(xhr.responseText, xhr.status);
		};
		xhr.send(body);
		return xhr;
	}
};
