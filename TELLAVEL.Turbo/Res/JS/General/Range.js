// A range of integers from Start up to End, End not included (the server's IntRange).
function Range(start, end)
{
	this._start = start;
	this._end = end;
}
Range.prototype.get_Start = function() { return this._start; };
Range.prototype.get_End = function() { return this._end; };
Range.prototype.get_Length = function() { return this._end - this._start; };
