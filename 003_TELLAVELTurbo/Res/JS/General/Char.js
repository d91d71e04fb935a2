// Character tests.
var Char = {
	IsWhiteSpace: function(c)
	{
		return c == " " || c == "\t" || c == "\r" || c == "\n";
	}
};
