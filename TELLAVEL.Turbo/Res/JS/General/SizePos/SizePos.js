// A rectangle: its top left Point and its Size; SizePos.FromElement(element) gives an element's
// box (position in its offset parent, outer size).
function SizePos(point, size)
{
	this._point = point;
	this._size = size;
}
SizePos.prototype.get_Point = function() { return this._point; };
SizePos.prototype.get_Size = function() { return this._size; };
SizePos.FromElement = function(element)
{
	return new SizePos(new Point(element.offsetLeft, element.offsetTop), new Size(element.offsetWidth, element.offsetHeight));
};
