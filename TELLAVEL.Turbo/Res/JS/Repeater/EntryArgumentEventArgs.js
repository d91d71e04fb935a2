// The arguments of a repeater's GetArgumentByEntry event: the entry of the item whose command is
// fired, and the argument the command posts with (a handler may set it; the entry as JSON at first).
function EntryArgumentEventArgs(entry, argument)
{
	this._entry = entry;
	this._argument = argument;
}
EntryArgumentEventArgs.prototype.get_Entry = function() { return this._entry; };
EntryArgumentEventArgs.prototype.get_Argument = function() { return this._argument; };
EntryArgumentEventArgs.prototype.set_Argument = function(value) { this._argument = value; };
