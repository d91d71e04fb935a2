// Whether the string holds the value; a StringComparison that ignores case ignores it.
String.prototype.Contains = function(value, comparison)
{
	var s = this, v = value;
	if(comparison == StringComparison.CurrentCultureIgnoreCase || comparison == StringComparison.InvariantCultureIgnoreCase || comparison == StringComparison.OrdinalIgnoreCase)
	{
		s = s.toLowerCase();
		v = v.toLowerCase();
	}
	return s.indexOf(v) != -1;
};
