// Tests of one character (a string of length one).
var Char = {
	IsWhiteSpace: function(c)
	{
		return /^\s$/.test(c);
	},
	IsLetterOrDigit: function(c)
	{
		return c.toLowerCase() != c.toUpperCase() || (c >= "0" && c <= "9");
	}
};
