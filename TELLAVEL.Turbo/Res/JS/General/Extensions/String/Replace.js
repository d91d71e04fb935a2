// Replaces every occurrence of the text (not a pattern) with the replacement.
String.prototype.Replace = function(text, replacement)
{
	return this.split(text).join(replacement);
};
