// Cancels the event's default action; gives false, for a handler to return.
Events.Cancel = function(e)
{
	e = e || window.event;
	if(e.preventDefault) e.preventDefault();
	e.returnValue = false;
	return false;
};
