// Collects parts of a string and joins them once.
function StringBuilder(text)
{
	this._parts = text == null ? [] : [text];
}
StringBuilder.prototype.Append = function(text)
{
	this._parts.push(text);
	return this;
};
StringBuilder.prototype.AppendLine = function(text)
{
	return this.Append((text == null ? "" : text) + "\n");
};
StringBuilder.prototype.get_Length = function()
{
	return this.ToString().length;
};
StringBuilder.prototype.ToString = function()
{
	return this._parts.join("");
};
StringBuilder.prototype.toString = StringBuilder.prototype.ToString;
