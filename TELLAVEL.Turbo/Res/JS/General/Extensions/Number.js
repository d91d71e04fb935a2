// The number that the value (a number or a text) stands for, or null where it stands for none.
Number.TryParse = function(value)
{
	var n = typeof(value) == "number" ? value : parseFloat(value);
	return isNaN(n) ? null : n;
};
