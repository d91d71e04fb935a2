// Derived.Inherit(Base): Derived's objects get Base's members, those Derived defines itself winning.
// Derived's constructor runs Base's as Base.call(this, ...). get_TypeName gives the class's name.
Function.prototype.Inherit = function(baseClass)
{
	var proto = Object.create(baseClass.prototype), own = this.prototype, type = this;
	for(var name in own)
		if(own.hasOwnProperty(name)) proto[name] = own[name];
	proto.constructor = this;
	proto.get_TypeName = function() { return type.GetName(); };
	this.prototype = proto;
	this.get_Bases().push(baseClass);
	return this;
};
