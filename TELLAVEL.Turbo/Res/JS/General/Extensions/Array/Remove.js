// Removes the first occurrence of the item; gives whether there was one.
Array.prototype.Remove = function(item)
{
	var i = this.IndexOf(item);
	if(i == -1) return false;
	this.splice(i, 1);
	return true;
};
