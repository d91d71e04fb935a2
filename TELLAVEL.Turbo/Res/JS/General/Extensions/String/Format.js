// The format with each "{n}" (or "{n:spec}", the spec left out) replaced by the n-th argument, as
// .NET's string.Format; "{{" and "}}" give braces.
String.Format = function(format)
{
	var args = Array.prototype.slice.call(arguments, 1), sb = new StringBuilder(), last = 0;
	if(String.IsNullOrEmpty(format)) return "";
	var matches = /\{\{|\}\}|\{(\d+)(:[^}]*)?\}/.Matches(format);
	for(var i = 0; i < matches.length; ++i)
	{
		var m = matches[i], value = m[1] == null ? m[0].charAt(0) : args[parseInt(m[1], 10)];
		sb.Append(format.substring(last, m.index)).Append(value == null ? "" : String(value));
		last = m.index + m[0].length;
	}
	return sb.Append(format.substring(last)).ToString();
};
