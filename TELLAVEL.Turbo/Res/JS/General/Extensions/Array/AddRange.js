// Adds the items of another array at the end; gives this array.
Array.prototype.AddRange = function(items)
{
	for(var i = 0; i < items.length; ++i) this.push(items[i]);
	return this;
};
