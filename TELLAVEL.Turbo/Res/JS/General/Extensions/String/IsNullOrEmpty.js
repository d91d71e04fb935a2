// Whether the string is null, undefined or "".
String.IsNullOrEmpty = function(s)
{
	return s == null || s.length == 0;
};
