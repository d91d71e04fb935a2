// The variant for old Internet Explorer: the same members.
Events.Get = function(e)
{
	return e || window.event;
};
