// $BaseControl: the object of a control (constructed with its client id) whose client properties
// its class defines (TControl's: CssClass C, Enabled En). $BaseControl.Define(type, [definitions])
// gives a class its base's properties and its own, and a get_/set_ pair that keeps the value for
// each that the class does not write itself.
function $BaseControl(id)
{
	this._id = id;
	this._element = $(id);
	this._values = {};
}
$BaseControl.Define = function(type, definitions)
{
	var base = type.prototype._properties || {}, own = {};
	for(var key in base) own[key] = base[key];
	for(var i = 0; i < definitions.length; ++i)
	{
		var d = definitions[i], name = d.get_Name();
		own[d.get_ShortName()] = d;
		if(!(("get_" + name) in type.prototype)) type.prototype["get_" + name] = $BaseControl._Getter(d);
		if(!(("set_" + name) in type.prototype)) type.prototype["set_" + name] = $BaseControl._Setter(d);
	}
	type.prototype._properties = own;
};
$BaseControl._Getter = function(d)
{
	return function() { return d.get_Name() in this._values ? this._values[d.get_Name()] : d.get_DefaultValue(); };
};
$BaseControl._Setter = function(d)
{
	return function(value) { this._values[d.get_Name()] = value; };
};
$BaseControl.prototype.get_ClientId = function() { return this._id; };
$BaseControl.prototype.get_Element = function() { return this._element; };
$BaseControl.prototype.get_CssClass = function() { return this._element.className; };
$BaseControl.prototype.set_CssClass = function(value) { this._element.className = value || ""; };
$BaseControl.prototype.get_Enabled = function() { return !this._element.disabled && this._element.getAttribute("disabled") == null; };
$BaseControl.prototype.set_Enabled = function(value)
{
	if(value) this._element.removeAttribute("disabled");
	else this._element.setAttribute("disabled", "disabled");
};
$BaseControl.Define($BaseControl, [
	new TELLAVEL.Turbo.Controls.PropertyDefinition("CssClass", "C", ""),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("Enabled", "En", true)
]);
// The properties with those short names, by short name, as the server reads them (TControl.LoadState).
$BaseControl.prototype.GetState = function(shortNames)
{
	var state = {};
	for(var i = 0; i < shortNames.length; ++i)
	{
		var d = this._properties[shortNames[i]];
		if(d != null) state[shortNames[i]] = d.GetValue(this);
	}
	return state;
};
// Sets the properties of a state the server wrote (by short names); "I" is the id.
$BaseControl.prototype.SetState = function(state)
{
	for(var key in state)
	{
		var d = this._properties[key];
		if(d != null) d.SetValue(this, state[key]);
	}
};
