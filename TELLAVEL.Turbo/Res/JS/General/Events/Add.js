// Attaches a handler to an element's DOM event; gives the AttachedHandler.
Events.Add = function(element, name, handler)
{
	var h = new AttachedHandler(element, name, handler);
	(element._attachedHandlers = element._attachedHandlers || []).push(h);
	return h;
};
