// The index of the first item that matches the predicate, or -1.
Array.prototype.IndexWhere = function(predicate)
{
	for(var i = 0; i < this.length; ++i)
		if(predicate(this[i], i)) return i;
	return -1;
};
