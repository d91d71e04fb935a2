// $ComboBox: a text input, a button and a list of "option" divs; the button (or a non-Editable one's input) opens the
// list, a click or Up/Down and Enter picks, Escape closes. An editable one's value is typed text unless it is the pick's.
function $ComboBox(id)
{
	$BaseComplexListControl.call(this, id);
	this._value = null;
	this._highlighted = null;
	var self = this;
	this._closeHandler = function() { self.Close(); };
}
$ComboBox.Inherit($BaseComplexListControl);
$BaseControl.Define($ComboBox, [new TELLAVEL.Turbo.Controls.PropertyDefinition("Editable", "Ed", true)]);
$ComboBox.prototype.get_Input = function() { return this._element.getElementsByTagName("input")[0]; };
$ComboBox.prototype.get_Part = function(css)
{
	for(var c = this._element.firstChild; c != null; c = c.nextSibling)
		if(c.nodeType == 1 && $(c).HasClass(css)) return c;
	return null;
};
$ComboBox.prototype.get_ItemsElement = function() { return this.get_Part("list"); };
$ComboBox.prototype.get_Editable = function() { return !this.get_Input().readOnly; };
$ComboBox.prototype.set_Editable = function(value) { this.get_Input().readOnly = !value; };
$ComboBox.prototype.Load = function()
{
	var self = this, input = this.get_Input(), button = this.get_Part("button"), list = this.get_ItemsElement();
	button.set_SelectionEnabled(false);
	list.set_SelectionEnabled(false);
	Events.Add(this._element, "mousedown", Events.Stop);
	Events.Add(button, "click", function() { self.Toggle(); });
	Events.Add(input, "click", function() { if(!self.get_Editable()) self.Toggle(); });
	Events.Add(input, "change", function() { self.OnValueChanged(); });
	Events.Add(list, "click", function(e)
	{
		var target = e.target || e.srcElement;
		while(target != list && !$(target).HasClass("option")) target = target.parentNode;
		if(target != list && target.getAttribute("disabled") == null) self.Pick(target);
	});
	new KeyPressHandler(input, function(e, code)
	{
		var keys = KeyPressHandler.Keys;
		if(code == keys.Down || code == keys.Up) self.Move(code == keys.Down ? 1 : -1);
		else if(code == keys.Enter) { if(self._highlighted != null) self.Pick(self._highlighted); }
		else if(code == keys.Escape) self.Close();
		else return true;
		return false;
	});
};
// The options that can be picked (not disabled), in order.
$ComboBox.prototype.get_Options = function()
{
	var options = [];
	this.get_ItemsElement().PerformRecursive(function(e)
	{
		if($(e).HasClass("option") && e.getAttribute("disabled") == null) options.push(e);
	});
	return options;
};
$ComboBox.prototype.FindOption = function(attribute, value)
{
	var options = this.get_Options();
	for(var i = 0; i < options.length; ++i)
		if(options[i].getAttribute(attribute) == value) return options[i];
	return null;
};
$ComboBox.prototype.get_IsOpen = function() { return this._element.HasClass("open"); };
$ComboBox.prototype.Open = function()
{
	if(this.get_IsOpen()) return;
	this._element.AddClass("open");
	this.Highlight(this.FindOption("value", this._value));
	Events.Add(document, "mousedown", this._closeHandler);
};
$ComboBox.prototype.Close = function()
{
	this._element.RemoveClass("open");
	this.Highlight(null);
	Events.Remove(document, "mousedown", this._closeHandler);
};
$ComboBox.prototype.Toggle = function()
{
	if(this.get_IsOpen()) this.Close();
	else this.Open();
};
$ComboBox.prototype.Highlight = function(option)
{
	if(this._highlighted != null) this._highlighted.RemoveClass("selected");
	this._highlighted = option;
	if(option != null) option.AddClass("selected");
};
// Down (1) or Up (-1): opens the list, else highlights the next or previous option.
$ComboBox.prototype.Move = function(step)
{
	if(!this.get_IsOpen()) return this.Open();
	var options = this.get_Options(), i = options.indexOf(this._highlighted) + step;
	if(i >= 0 && i < options.length) this.Highlight(options[i]);
};
$ComboBox.prototype.Pick = function(option)
{
	var before = this.get_SerializedValue();
	this.set_SerializedValue(option.getAttribute("value"));
	this.Close();
	if(this.get_SerializedValue() != before) this.OnValueChanged();
};
$ComboBox.prototype.get_SerializedValue = function()
{
	var option = this.FindOption("value", this._value), text = this.get_Input().value;
	if(!this.get_Editable() || (option != null && option.getAttribute("text") == text)) return this._value;
	return text;
};
$ComboBox.prototype.set_SerializedValue = function(value)
{
	var option = this.FindOption("value", value);
	this._value = value;
	this.get_Input().value = option != null ? option.getAttribute("text") : (value || "");
};
$ComboBox.prototype.RenderItemGroupBeginTag = function(parent, item)
{
	var group = document.createElement("div");
	group.className = "group";
	return parent.appendChild(group);
};
$ComboBox.prototype.RenderItemOption = function(parent, item)
{
	var option = document.createElement("div");
	this.AddItemAttributes(option, item);
	$(option).AddClass("option");
	option.setAttribute("value", item.get_Value());
	option.setAttribute("text", item.get_Text());
	option.textContent = item.get_Text();
	parent.appendChild(option);
};
