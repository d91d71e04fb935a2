// Whether the string ends with the value; a StringComparison that ignores case ignores it.
String.prototype.EndsWith = function(value, comparison)
{
	var s = this, v = value;
	if(StringComparison.IgnoresCase(comparison))
	{
		s = s.toLowerCase();
		v = v.toLowerCase();
	}
	return s.length >= v.length && s.substring(s.length - v.length) == v;
};
