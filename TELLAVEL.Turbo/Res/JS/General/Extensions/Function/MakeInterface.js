// Class.MakeInterface(Interface): the class implements the interface; Class.Is(Interface) is then
// true, and a member the interface names that the class lacks throws when called.
Function.prototype.MakeInterface = function(iface)
{
	this.get_Bases().push(iface);
	for(var name in iface.prototype)
		if(!(name in this.prototype)) this.prototype[name] = iface.prototype[name];
	return this;
};
