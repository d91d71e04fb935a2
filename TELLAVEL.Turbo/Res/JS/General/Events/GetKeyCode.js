// The code of the key of a keyboard event.
Events.GetKeyCode = function(e)
{
	e = e || window.event;
	return e.keyCode || e.which || 0;
};
