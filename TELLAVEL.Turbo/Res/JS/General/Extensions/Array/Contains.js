// Whether the array holds the item.
Array.prototype.Contains = function(item)
{
	for(var i = 0; i < this.length; ++i)
		if(this[i] === item) return true;
	return false;
};
