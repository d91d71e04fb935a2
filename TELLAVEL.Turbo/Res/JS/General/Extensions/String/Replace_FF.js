// The variant for Firefox: the same member.
String.prototype.Replace = function(text, replacement)
{
	return this.split(text).join(replacement);
};
