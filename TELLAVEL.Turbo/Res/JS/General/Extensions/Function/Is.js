// Whether this class is the given class or interface, derives from it or implements it.
Function.prototype.Is = function(type)
{
	if(this === type || this.prototype instanceof type) return true;
	var bases = this.get_Bases();
	for(var i = 0; i < bases.length; ++i)
		if(bases[i].Is(type)) return true;
	return false;
};
