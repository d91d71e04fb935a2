// The element the event happened on.
Events.GetSender = function(e)
{
	e = e || window.event;
	var sender = e.target || e.srcElement;
	return sender != null && sender.nodeType == 3 ? sender.parentNode : sender;
};
