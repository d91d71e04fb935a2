// The text with the characters that mean something in an expression escaped, so that it matches
// itself.
RegExp.Escape = function(text)
{
	var sb = new StringBuilder(), special = "\\^$.|?*+()[]{}/-";
	for(var i = 0; i < text.length; ++i)
	{
		var c = text.charAt(i);
		if(special.Contains(c)) sb.Append("\\");
		sb.Append(c);
	}
	return sb.ToString();
};
