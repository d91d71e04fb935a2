// TELLAVEL.Turbo.Controls.ListItem: an entry of a list control as the server writes it (It): E enabled,
// L visible, I child items, T text, V value, C class, S style, A attributes. Missing text or value is the other.
General.Namespace("TELLAVEL.Turbo.Controls").ListItem = function ListItem()
{
	this._enabled = true;
	this._visible = true;
	this._items = [];
	this._text = null;
	this._value = null;
	this._cssClass = null;
	this._style = null;
	this._attributes = {};
};
TELLAVEL.Turbo.Controls.ListItem.prototype.get_Enabled = function() { return this._enabled; };
TELLAVEL.Turbo.Controls.ListItem.prototype.get_Visible = function() { return this._visible; };
TELLAVEL.Turbo.Controls.ListItem.prototype.get_Items = function() { return this._items; };
TELLAVEL.Turbo.Controls.ListItem.prototype.get_Text = function() { return this._text == null ? this._value : this._text; };
TELLAVEL.Turbo.Controls.ListItem.prototype.get_Value = function() { return this._value == null ? this._text : this._value; };
TELLAVEL.Turbo.Controls.ListItem.prototype.get_CssClass = function() { return this._cssClass; };
TELLAVEL.Turbo.Controls.ListItem.prototype.get_Style = function() { return this._style; };
TELLAVEL.Turbo.Controls.ListItem.prototype.get_Attributes = function() { return this._attributes; };
TELLAVEL.Turbo.Controls.ListItem.prototype.Deserialize = function(value)
{
	if("E" in value) this._enabled = value.E;
	if("L" in value) this._visible = value.L;
	this._items = JsonCompatibleCollection.Deserialize(value.I, TELLAVEL.Turbo.Controls.ListItem);
	if("T" in value) this._text = value.T;
	if("V" in value) this._value = value.V;
	if("C" in value) this._cssClass = value.C;
	if("S" in value) this._style = value.S;
	if("A" in value) this._attributes = value.A;
	return this;
};
