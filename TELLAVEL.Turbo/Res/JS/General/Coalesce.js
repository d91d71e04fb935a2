// Coalesce(a, b, ...): the first argument that is neither null nor undefined (C#'s ??), else null.
function Coalesce()
{
	for(var i = 0; i < arguments.length; ++i)
	{
		if(arguments[i] != null) return arguments[i];
	}
	return null;
}
