// The event of a complex control: its client handlers run first (one that returns false cancels),
// then, when the element names a scenario for it (attribute "<event>-Server"), the event posts with
// its argument (written as JSON unless a string).
function ServerEventSender(control, name, scenarioId)
{
	EventSender.call(this, control);
	this._name = name;
	this._scenarioId = scenarioId || null;
}
ServerEventSender.Inherit(EventSender);
ServerEventSender.prototype.get_Name = function() { return this._name; };
ServerEventSender.prototype.get_ScenarioId = function() { return this._scenarioId; };
ServerEventSender.prototype.set_ScenarioId = function(value) { this._scenarioId = value; };
ServerEventSender.prototype.get_IsServer = function() { return this._scenarioId != null; };
ServerEventSender.prototype.Raise = function(args, argument)
{
	var handlers = this._handlers.slice(0), sender = this._sender;
	if(handlers.Any(function(h) { return h.call(sender, sender, args) === false; })) return false;
	if(this._scenarioId == null) return true;
	if(argument != null && typeof(argument) != "string") argument = JsonWriter.Serialize(argument);
	return TELLAVEL.Turbo.RaiseEvent(sender.get_Element(), this._name, argument, this._scenarioId);
};
