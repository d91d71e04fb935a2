// Whether any item matches the predicate (or, with no predicate, whether there is any item).
Array.prototype.Any = function(predicate)
{
	for(var i = 0; i < this.length; ++i)
		if(predicate == null || predicate(this[i], i)) return true;
	return false;
};
