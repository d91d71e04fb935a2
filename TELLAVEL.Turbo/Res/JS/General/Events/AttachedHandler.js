// A handler attached to an element's DOM event: it is called with the element as "this" and the
// event as its argument, until Detach.
function AttachedHandler(element, name, handler)
{
	var self = this;
	this._element = element;
	this._name = name;
	this._handler = handler;
	this._raw = function(e)
	{
		return self._handler.call(self._element, e || window.event);
	};
	Events.AddRaw(element, name, this._raw);
}
AttachedHandler.prototype.get_Element = function() { return this._element; };
AttachedHandler.prototype.get_Name = function() { return this._name; };
AttachedHandler.prototype.get_Handler = function() { return this._handler; };
AttachedHandler.prototype.Detach = function()
{
	if(this._raw == null) return;
	if(this._element.removeEventListener) this._element.removeEventListener(this._name, this._raw, false);
	else this._element.detachEvent("on" + this._name, this._raw);
	this._raw = null;
};
