// General.Namespace("A.B.C") makes sure the objects A, A.B and A.B.C exist and gives back the last.
var General = window.General || {};
General.Namespace = function(name)
{
	var o = window, parts = name.split(".");
	for(var i = 0; i < parts.length; ++i)
		o = o[parts[i]] = o[parts[i]] || {};
	return o;
};
