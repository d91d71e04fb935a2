// Detaches a handler that Events.Add attached to the element's DOM event.
Events.Remove = function(element, name, handler)
{
	var list = element._attachedHandlers || [];
	for(var i = list.length - 1; i >= 0; --i)
		if(list[i].get_Name() == name && list[i].get_Handler() == handler)
		{
			list[i].Detach();
			list.splice(i, 1);
		}
};
