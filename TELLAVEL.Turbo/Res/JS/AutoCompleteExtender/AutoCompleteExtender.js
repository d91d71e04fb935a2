// $AutoCompleteExtender: suggestions for a text box (TargetControlId, TC). When the text has
// changed, has MinimumPrefixLength (MP) characters and no key came for CompletionTimeout (CT) ms,
// the GetSuggestions event raises with the text; when it posts, the answer's result (M) gives the
// suggestions, which the element's list (class ListCssClass, LC) shows under the box. The arrow
// keys move through the list, Enter or a click puts one into the box, Escape closes it.
function $AutoCompleteExtender(id)
{
	$BaseComplexControl.call(this, id);
	this._list = this._element.getElementsByTagName("ul")[0];
	this._target = null;
	this._text = null;
	this._timer = null;
	this._selected = -1;
}
$AutoCompleteExtender.Inherit($BaseComplexControl);
$BaseControl.Define($AutoCompleteExtender, [
	new TELLAVEL.Turbo.Controls.PropertyDefinition("TargetControlId", "TC", null),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("ListCssClass", "LC", null),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("MinimumPrefixLength", "MP", 2),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("CompletionTimeout", "CT", 300)
]);
$BaseComplexControl.DefineEvents($AutoCompleteExtender, ["GetSuggestions"]);
$AutoCompleteExtender.prototype.Load = function()
{
	this._target = $(this.get_TargetControlId());
	this._list.className = this.get_ListCssClass() || "";
	new KeyPressHandler(this._target, this.OnKeyDown.Bind(this));
	Events.Add(this._target, "keyup", this.OnKeyUp.Bind(this));
	Events.Add(this._target, "blur", this.Hide.Bind(this));
	Events.Add(this._list, "mousedown", this.OnMouseDown.Bind(this));
};
$AutoCompleteExtender.prototype.OnKeyDown = function(e, keyCode)
{
	var keys = KeyPressHandler.Keys;
	if(this._list.style.display == "none") return true;
	if(keyCode == keys.Down) this.Select(this._selected + 1);
	else if(keyCode == keys.Up) this.Select(this._selected - 1);
	else if(keyCode == keys.Enter && this._selected >= 0) this.Pick(this._selected);
	else if(keyCode == keys.Escape) this.Hide();
	else return true;
	return false;
};
$AutoCompleteExtender.prototype.OnKeyUp = function()
{
	if(this._target.value == this._text) return;
	this._text = this._target.value;
	clearTimeout(this._timer);
	this._timer = setTimeout(this.Suggest.Bind(this), this.get_CompletionTimeout());
};
$AutoCompleteExtender.prototype.OnMouseDown = function(e)
{
	var item = e.target || e.srcElement;
	if(item._index != null) this.Pick(item._index);
};
// Raises GetSuggestions for the box's text: its client handlers, then, when a scenario is set for
// it, its post, through a copy of the scenario whose ResponseProcessed (D) event brings the answer
// here before the scenario's own.
$AutoCompleteExtender.prototype.Suggest = function()
{
	var self = this, e = this.get_Event("GetSuggestions"), args = new TELLAVEL.Turbo.Controls.SuggestionsEventArgs(this._target.value);
	if(args.get_Prefix().length < this.get_MinimumPrefixLength())
	{
		this.Hide();
		return;
	}
	if(!EventSender.prototype.Raise.call(e, args) || !e.get_IsServer())
	{
		this.Show(args);
		return;
	}
	var scenario = Object.create(TELLAVEL.Turbo.GetScenario(e.get_ScenarioId())), processed = scenario.D;
	scenario.D = function(s, response)
	{
		args.set_Suggestions(response.get_Result() || []);
		self.Show(args);
		return TELLAVEL.Turbo.RunClientEvent(processed, s, response);
	};
	scenario.Post(TELLAVEL.Turbo.GetTriggerId(this._element), "GetSuggestions", args.get_Prefix());
};
$AutoCompleteExtender.prototype.Show = function(args)
{
	var suggestions = args.get_Suggestions(), list = this._list;
	list.innerHTML = "";
	this._selected = -1;
	if(suggestions.length == 0)
	{
		this.Hide();
		return;
	}
	for(var i = 0; i < suggestions.length; ++i)
	{
		var item = document.createElement("li");
		item.appendChild(document.createTextNode(suggestions[i]));
		item._index = i;
		list.appendChild(item);
	}
	list.style.position = "absolute";
	list.style.left = (this._target.offsetLeft - this._element.offsetLeft) + "px";
	list.style.top = (this._target.offsetTop + this._target.offsetHeight - this._element.offsetTop) + "px";
	list.style.display = "block";
	list.set_Width(this._target.offsetWidth);
};
$AutoCompleteExtender.prototype.Hide = function()
{
	this._list.style.display = "none";
	this._selected = -1;
};
// Marks the suggestion at that index (kept within the list) as the selected one.
$AutoCompleteExtender.prototype.Select = function(index)
{
	var items = this._list.children;
	if(this._selected >= 0) items[this._selected].RemoveClass("selected");
	this._selected = Math.max(0, Math.min(items.length - 1, index));
	items[this._selected].AddClass("selected");
};
// Puts the suggestion at that index into the box.
$AutoCompleteExtender.prototype.Pick = function(index)
{
	this._target.value = this._text = this._list.children[index].firstChild.nodeValue;
	this.Hide();
};
