// $SimpleControl: the object that stands for a simple control's element ($$(id) makes it), and
// the events that the server writes into the element's handlers:
// return $SimpleControl.Raise<Event>(event, <client handler>|null, <scenario id>|null, <argument>).
// A handler that returns false cancels; with a scenario the event posts and the element's own
// action is cancelled; without one the element's own action (a form post, say) goes on.
function $SimpleControl(element)
{
	this._element = element;
	element.$$ = this;
}
// The client properties by their short names (the server's property definitions).
$SimpleControl.prototype._shortNames = {C: "CssClass", En: "Enabled", D: "Data"};
$SimpleControl.prototype.get_Element = function() { return this._element; };
$SimpleControl.prototype.get_ClientId = function() { return this._element.id; };
$SimpleControl.prototype.get_CssClass = function() { return this._element.className; };
$SimpleControl.prototype.set_CssClass = function(value) { this._element.className = value || ""; };
$SimpleControl.prototype.get_Enabled = function() { return !this._element.disabled; };
$SimpleControl.prototype.set_Enabled = function(value)
{
	this._element.disabled = !value;
	if(value) this._element.removeAttribute("disabled");
	else this._element.setAttribute("disabled", "disabled");
};
$SimpleControl.prototype.get_Data = function() { return this._data || null; };
$SimpleControl.prototype.set_Data = function(value) { this._data = value; };
// The value as the server reads and writes it (SerializedValue): the element's contents here.
$SimpleControl.prototype.get_SerializedValue = function() { return this._element.innerHTML; };
$SimpleControl.prototype.set_SerializedValue = function(value) { this._element.innerHTML = value == null ? "" : value; };
$SimpleControl.prototype.GetState = function(shortNames)
{
	var state = {};
	for(var i = 0; i < shortNames.length; ++i)
	{
		var name = this._shortNames[shortNames[i]];
		if(name != null) state[shortNames[i]] = this["get_" + name]();
	}
	return state;
};
$SimpleControl.prototype.SetState = function(state)
{
	for(var key in state)
	{
		if(key == "I") continue;
		if(key == "V") this.set_SerializedValue(state.V);
		else if(this._shortNames[key] != null) this["set_" + this._shortNames[key]](state[key]);
	}
};
// The class for an element: the most specific one whose script the page has.
$SimpleControl.GetClass = function(element)
{
	var tag = element.tagName.toLowerCase(), type = (element.getAttribute("type") || "").toLowerCase();
	var names = ["$SimpleControl"];
	if(tag == "input" || tag == "textarea" || tag == "select") names.unshift("$InputControl");
	if(tag == "textarea" || type == "text" || type == "password") names.unshift("$TextBox");
	if(type == "submit" || type == "button") names.unshift("$Button");
	if(type == "checkbox" || type == "radio") names.unshift("$ToggleControl");
	if(type == "image") names.unshift("$ImageButton");
	if(type == "radiogroup") names.unshift("$RadioGroup");
	if(tag == "img") names.unshift("$ImageControl");
	if(tag == "a") names.unshift("$LinkControl");
	if(tag == "select") names.unshift("$SelectControl");
	for(var i = 0; i < names.length; ++i)
		if(typeof(window[names[i]]) == "function") return window[names[i]];
	return $SimpleControl;
};
Elements.Resolve = function(element)
{
	var type = $SimpleControl.GetClass(element);
	new type(element);
};
$SimpleControl.Raise = function(eventName, e, handler, scenarioId, argument)
{
	var sender = e.currentTarget || Events.GetSender(e);
	if(handler != null && handler.call(sender, e) === false) return false;
	if(scenarioId == null) return true;
	return TELLAVEL.Turbo.RaiseEvent(sender, eventName, argument, scenarioId);
};
$SimpleControl.RaiseClick = function(e, handler, scenarioId, argument)
{
	return $SimpleControl.Raise("Click", e, handler, scenarioId, argument);
};
$SimpleControl.RaiseValueChanged = function(e, handler, scenarioId, argument)
{
	return $SimpleControl.Raise("ValueChanged", e, handler, scenarioId, argument);
};
