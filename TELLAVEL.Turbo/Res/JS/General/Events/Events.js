// The event of a handler: the argument, or window.event where the browser has no argument.
Events.Get = function(e)
{
	return e || window.event;
};
