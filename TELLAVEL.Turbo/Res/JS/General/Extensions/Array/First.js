// The first item that matches the predicate (the first item with none), or null.
Array.prototype.First = function(predicate)
{
	for(var i = 0; i < this.length; ++i)
		if(predicate == null || predicate(this[i], i)) return this[i];
	return null;
};
