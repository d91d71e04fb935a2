// Every match of the expression in the text (each a match array with its index), as .NET's
// Regex.Matches; the expression is used as global whether it is or not.
RegExp.prototype.Matches = function(text)
{
	var r = new RegExp(this.source, "g" + (this.ignoreCase ? "i" : "") + (this.multiline ? "m" : "")), list = [], m;
	while((m = r.exec(text)) != null)
	{
		list.push(m);
		if(m[0].length == 0) ++r.lastIndex;
	}
	return list;
};
