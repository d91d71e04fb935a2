// The index of the item, or -1.
Array.prototype.IndexOf = function(item)
{
	for(var i = 0; i < this.length; ++i)
		if(this[i] === item) return i;
	return -1;
};
