// Attaches a function to an element's DOM event ("click", "keydown"...).
Events.AddRaw = function(element, name, f)
{
	if(element.addEventListener) element.addEventListener(name, f, false);
	else element.attachEvent("on" + name, f);
};
