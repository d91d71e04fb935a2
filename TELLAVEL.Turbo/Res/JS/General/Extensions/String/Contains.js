// Whether the string holds the value; a StringComparison that ignores case ignores it.
String.prototype.Contains = function(value, comparison)
{
	var s = this, v = value;
	if(StringComparison.IgnoresCase(comparison))
	{
		s = s.toLowerCase();
		v = v.toLowerCase();
	}
	return s.indexOf(v) != -1;
};
