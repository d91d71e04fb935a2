// $BaseComplexControl: a control with a script object of its own. The server's init script runs
// new $<Class>(id), Init(), then Load(). Init makes $$(id) give the object, attaches its events
// (the class's list, $BaseComplexControl.DefineEvents) and applies the state the server wrote.
function $BaseComplexControl(id)
{
	$BaseControl.call(this, id);
	this._events = {};
}
$BaseComplexControl.Inherit($BaseControl);
$BaseComplexControl.prototype._eventDefinitions = [];
$BaseComplexControl.DefineEvents = function(type, names)
{
	var list = type.prototype._eventDefinitions.slice(0);
	for(var i = 0; i < names.length; ++i) list.push(new TELLAVEL.Turbo.Controls.EventDefinition(names[i]));
	type.prototype._eventDefinitions = list;
};
$BaseComplexControl.prototype.Init = function()
{
	this._element.$$ = this;
	for(var i = 0; i < this._eventDefinitions.length; ++i)
	{
		var d = this._eventDefinitions[i];
		this._events[d.get_Name()] = d.Attach(this);
	}
	var state = TELLAVEL.Turbo.Common.GetState(this._id);
	if(state != null) this.SetState(state);
};
$BaseComplexControl.prototype.Load = function()
{
};
// The event's sender (to add handlers to).
$BaseComplexControl.prototype.get_Event = function(name)
{
	return this._events[name];
};
// Raises the event: its client handlers, then its post when a scenario is set for it.
$BaseComplexControl.prototype.Raise = function(name, args, argument)
{
	var e = this._events[name];
	return e == null ? true : e.Raise(args, argument);
};
