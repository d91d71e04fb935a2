// What the inheritance helpers share: the classes and interfaces a class derives from.
Function.prototype.get_Bases = function()
{
	if(!this.hasOwnProperty("_bases")) this._bases = [];
	return this._bases;
};
