// The function's name, or "" for an anonymous one.
Function.prototype.GetName = function()
{
	if(typeof(this.name) == "string") return this.name;
	var m = /function\s+([\w$]+)/.exec(this.toString());
	return m == null ? "" : m[1];
};
