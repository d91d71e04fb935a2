// Detaches a function that Events.AddRaw attached.
Events.RemoveRaw = function(element, name, f)
{
	if(element.removeEventListener) element.removeEventListener(name, f, false);
	else element.detachEvent("on" + name, f);
};
