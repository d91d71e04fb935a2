// The number in a style value ("12px" gives 12); 0 for none.
CSS.GetNumericValue = function(value)
{
	var n = parseFloat(value);
	return isNaN(n) ? 0 : n;
};
