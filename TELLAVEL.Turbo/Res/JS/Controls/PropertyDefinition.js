// A client property of a control's class: its name, the short name the server's state uses for it
// and its default value. The control reads and writes it through get_<name> and set_<name>; a value
// that is IJsonSerializable writes itself when the state is posted.
General.Namespace("TELLAVEL.Turbo.Controls").PropertyDefinition = function PropertyDefinition(name, shortName, defaultValue)
{
	this._name = name;
	this._shortName = shortName;
	this._defaultValue = defaultValue === undefined ? null : defaultValue;
};
TELLAVEL.Turbo.Controls.PropertyDefinition.prototype.get_Name = function() { return this._name; };
TELLAVEL.Turbo.Controls.PropertyDefinition.prototype.get_ShortName = function() { return this._shortName; };
TELLAVEL.Turbo.Controls.PropertyDefinition.prototype.get_DefaultValue = function() { return this._defaultValue; };
TELLAVEL.Turbo.Controls.PropertyDefinition.prototype.GetValue = function(control)
{
	return control["get_" + this._name]();
};
TELLAVEL.Turbo.Controls.PropertyDefinition.prototype.SetValue = function(control, value)
{
	control["set_" + this._name](value);
};
