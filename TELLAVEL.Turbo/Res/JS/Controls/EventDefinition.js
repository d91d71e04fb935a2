// An event of a complex control's class. Attach gives a control its ServerEventSender: the
// element's attribute "<name>" holds the client handler (a function's name, or a script run with
// "sender" and "args"), and "<name>-Server" the scenario that posts it.
General.Namespace("TELLAVEL.Turbo.Controls").EventDefinition = function EventDefinition(name)
{
	this._name = name;
};
TELLAVEL.Turbo.Controls.EventDefinition.prototype.get_Name = function() { return this._name; };
TELLAVEL.Turbo.Controls.EventDefinition.prototype.Attach = function(control)
{
	var element = control.get_Element();
	var sender = new ServerEventSender(control, this._name, element.getAttribute(this._name + "-Server"));
	var script = element.getAttribute(this._name);
	if(!String.IsNullOrEmpty(script))
	{
		var handler = typeof(window[script]) == "function" ? window[script] : new Function("sender", "args", script);
		sender.AddHandler(handler);
	}
	return sender;
};
