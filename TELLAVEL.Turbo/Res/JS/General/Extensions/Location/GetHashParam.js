// The value of the parameter in the location's hash ("#a=1&b=2"), or null.
location.GetHashParam = function(name)
{
	return location._GetParam(location.hash, name);
};
