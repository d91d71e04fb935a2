// Stops the event from reaching the elements around the sender.
Events.Stop = function(e)
{
	e = e || window.event;
	if(e.stopPropagation) e.stopPropagation();
	e.cancelBubble = true;
};
