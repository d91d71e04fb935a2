// $SelectControl: a DropDownList or ListBox (<select>). Its value is the selected option's value; a
// multiple one's is the selected values joined by "," (read back split at , ; | or space).
function $SelectControl(element)
{
	$SimpleControl.call(this, element);
}
$SelectControl.Inherit($SimpleControl);
$BaseListControl.Extend($SelectControl);
$SelectControl.prototype._shortNames = {C: "CssClass", En: "Enabled", D: "Data", It: "Items", IC: "ItemCssClass", GC: "GroupCssClass"};
$SelectControl.prototype.SetState = function(state) { this.SetListState($SimpleControl.prototype.SetState, state); };
$SelectControl.prototype.get_ItemsElement = function() { return this._element; };
$SelectControl.prototype.get_SerializedValue = function()
{
	if(!this._element.multiple) return this._element.value;
	var values = [], options = this._element.options;
	for(var i = 0; i < options.length; ++i)
		if(options[i].selected) values.push(options[i].value);
	return values.join(",");
};
$SelectControl.prototype.set_SerializedValue = function(value)
{
	var options = this._element.options;
	if(!this._element.multiple)
	{
		this._element.selectedIndex = Array.prototype.IndexWhere.call(options, function(o) { return o.value == value; });
		return;
	}
	var values = /[^,;| ]+/.Matches(value || "");
	for(var i = 0; i < options.length; ++i)
		options[i].selected = values.IndexWhere(function(m) { return m[0] == options[i].value; }) != -1;
};
$SelectControl.prototype.GetPostValues = function(data, sendAs)
{
	data[sendAs || this._element.name] = this.get_SerializedValue();
};
$SelectControl.prototype.RenderItemGroup = function(parent, item)
{
	var group = document.createElement("optgroup");
	this.AddItemAttributes(group, item);
	group.label = item.get_Text();
	parent.appendChild(group);
	this.RenderItems(group, item.get_Items());
};
$SelectControl.prototype.RenderItemOption = function(parent, item)
{
	var option = document.createElement("option");
	this.AddItemAttributes(option, item);
	option.value = item.get_Value();
	option.textContent = item.get_Text();
	parent.appendChild(option);
};
