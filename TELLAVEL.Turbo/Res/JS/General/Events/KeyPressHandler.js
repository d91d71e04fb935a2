// A handler of the element's key presses: keydown calls it with the element as "this", the event
// and the key's code (Events.GetKeyCode); it returns false to cancel the key.
function KeyPressHandler(element, handler)
{
	AttachedHandler.call(this, element, "keydown", function(e)
	{
		var code = e.keyCode || e.which || 0;
		if(handler.call(element, e, code) !== false) return true;
		if(e.preventDefault) e.preventDefault();
		e.returnValue = false;
		return false;
	});
}
KeyPressHandler.Inherit(AttachedHandler);
KeyPressHandler.Keys = {Backspace: 8, Tab: 9, Enter: 13, Escape: 27, PageUp: 33, PageDown: 34, End: 35, Home: 36, Left: 37, Up: 38, Right: 39, Down: 40, Delete: 46};
