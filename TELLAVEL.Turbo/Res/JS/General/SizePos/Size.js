// A size (Width, Height) in pixels.
function Size(width, height)
{
	this._width = width;
	this._height = height;
}
Size.prototype.get_Width = function() { return this._width; };
Size.prototype.get_Height = function() { return this._height; };
