// How strings are compared (the values of the server's StringComparison); IgnoresCase tells the
// ones that ignore case.
var StringComparison = {CurrentCulture: 0, CurrentCultureIgnoreCase: 1, InvariantCulture: 2, InvariantCultureIgnoreCase: 3, Ordinal: 4, OrdinalIgnoreCase: 5,
	IgnoresCase: function(comparison)
	{
		return comparison == StringComparison.CurrentCultureIgnoreCase || comparison == StringComparison.InvariantCultureIgnoreCase || comparison == StringComparison.OrdinalIgnoreCase;
	}
};
