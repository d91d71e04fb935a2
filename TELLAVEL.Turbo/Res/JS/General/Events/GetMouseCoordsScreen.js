// The mouse position of a mouse event on the screen, as a Point.
Events.GetMouseCoordsScreen = function(e)
{
	e = e || window.event;
	return new Point(e.screenX, e.screenY);
};
