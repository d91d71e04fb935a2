// Removes every item.
Array.prototype.Clear = function()
{
	this.length = 0;
};
