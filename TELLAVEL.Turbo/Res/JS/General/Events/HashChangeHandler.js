// Calls the handler whenever the location's hash changes (back and forward included).
function HashChangeHandler(handler)
{
	AttachedHandler.call(this, window, "hashchange", handler);
}
HashChangeHandler.Inherit(AttachedHandler);
