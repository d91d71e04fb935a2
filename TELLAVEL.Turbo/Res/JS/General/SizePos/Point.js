// A point (X, Y) in pixels.
function Point(x, y)
{
	this._x = x;
	this._y = y;
}
Point.prototype.get_X = function() { return this._x; };
Point.prototype.get_Y = function() { return this._y; };
// This point less the other: the offset from it.
Point.prototype.Subtract = function(point)
{
	return new Point(this._x - point.get_X(), this._y - point.get_Y());
};
