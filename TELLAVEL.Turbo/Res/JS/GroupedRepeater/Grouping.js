// A grouping of a grouped repeater as the server writes it (RepeaterGrouping): E the expression
// (the property path the entries are grouped by), En false when disabled, H and F the group's
// header and footer templates.
function Grouping()
{
	this._expression = null;
	this._enabled = true;
	this._header = new DataTemplate("");
	this._footer = new DataTemplate("");
}
Grouping.prototype.get_Expression = function() { return this._expression; };
Grouping.prototype.get_Enabled = function() { return this._enabled; };
Grouping.prototype.get_Header = function() { return this._header; };
Grouping.prototype.get_Footer = function() { return this._footer; };
Grouping.prototype.Deserialize = function(value)
{
	this._expression = value.E;
	this._enabled = value.En !== false;
	this._header.Deserialize(value.H);
	this._footer.Deserialize(value.F);
	return this;
};
Grouping.prototype.EntriesEqual = function(a, b)
{
	return TELLAVEL.Turbo.Data.GetValue(a, this._expression) === TELLAVEL.Turbo.Data.GetValue(b, this._expression);
};
