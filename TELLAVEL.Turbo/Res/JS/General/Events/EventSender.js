// An event of a script object: handlers are added and removed, and Raise calls each with the
// sender and the arguments. Raise gives false when a handler returned false.
function EventSender(sender)
{
	this._sender = sender;
	this._handlers = [];
}
EventSender.prototype.AddHandler = function(handler)
{
	this._handlers.push(handler);
};
EventSender.prototype.RemoveHandler = function(handler)
{
	for(var i = this._handlers.length - 1; i >= 0; --i)
		if(this._handlers[i] == handler) this._handlers.splice(i, 1);
};
EventSender.prototype.get_HasHandlers = function()
{
	return this._handlers.length > 0;
};
EventSender.prototype.Raise = function(args)
{
	var result = true, handlers = this._handlers.slice(0);
	for(var i = 0; i < handlers.length; ++i)
		if(handlers[i].call(this._sender, this._sender, args) === false) result = false;
	return result;
};
// Raises the event whenever the element's DOM event happens, with the DOM event as the arguments.
EventSender.prototype.AttachTo = function(element, domEventName)
{
	var self = this;
	return Events.Add(element, domEventName, function(e) { return self.Raise(e); });
};
