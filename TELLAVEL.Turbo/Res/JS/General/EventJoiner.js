// Joins calls that come close together into one: Call() runs the function once, right after the
// script that called it ends, however often it was called meanwhile.
function EventJoiner(f, obj)
{
	this._f = f;
	this._obj = obj;
	this._timer = null;
}
EventJoiner.prototype.Call = function()
{
	var self = this;
	if(this._timer != null) return;
	this._timer = window.setTimeout(function()
	{
		self._timer = null;
		self._f.call(self._obj);
	}, 0);
};
