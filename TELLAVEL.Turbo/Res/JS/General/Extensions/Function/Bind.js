// A function that calls this one with the object as "this", followed by the given arguments.
Function.prototype.Bind = function(obj)
{
	var f = this, args = Array.prototype.slice.call(arguments, 1);
	var bound = function()
	{
		return f.apply(obj, args.concat(Array.prototype.slice.call(arguments)));
	};
	bound._boundName = f.GetName();
	return bound;
};
