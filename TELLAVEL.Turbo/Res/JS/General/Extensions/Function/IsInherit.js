// Whether this class is the given class or derives from it.
Function.prototype.IsInherit = function(baseClass)
{
	return this === baseClass || this.prototype instanceof baseClass;
};
