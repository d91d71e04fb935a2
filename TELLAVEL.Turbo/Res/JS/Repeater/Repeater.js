// $Repeater: the object of a Repeater (Repeater.cs): its item templates, its value (RepeaterValue,
// posted as JSON), its client properties and events. The other Repeater*.js files add its start,
// paging, display, sorting, filtering, commands and URL parameters.
function $Repeater(id)
{
	$BaseComplexValueControl.call(this, id);
	this._viewItemTemplate = new DataTemplate("ViewItem");
	this._editItemTemplate = new DataTemplate("EditItem");
	this._value = new RepeaterValue();
	this._sorts = [];
	this._urlParams = null;
	this._items = null;
	this._view = null;
	this._filtersInUrl = true;
}
$Repeater.Inherit($BaseComplexValueControl);
$BaseComplexControl.DefineEvents($Repeater, ["BindItem", "Command", "ItemAdded", "ItemDeleted", "ItemUpdated", "LoadEntries"]);
$Repeater.prototype.get_Pager = function() { return this._values.Pager || new PagerSettings(); };
$Repeater.prototype.set_Pager = function(value) { this._values.Pager = new PagerSettings(value); };
$Repeater.prototype.get_Filters = function() { return this._values.Filters || (this._values.Filters = []); };
$Repeater.prototype.set_Filters = function(value) { this._values.Filters = JsonCompatibleCollection.Deserialize(value, RepeaterFilter); };
$BaseControl.Define($Repeater, [
	new TELLAVEL.Turbo.Controls.PropertyDefinition("Data", "D", null),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("Pager", "P", null),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("PageIndex", "PI", 0),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("DisplayNewItem", "DNI", false),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("DisplayEdit", "DE", false),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("SortDirection", "SD", Direction.Ascending),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("DefaultSortDirection", "DD", Direction.Ascending),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("SortExpression", "SE", ""),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("DefaultSortExpression", "DS", ""),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("SortingMode", "SM", RepeaterEntriesOperationMode.Automatic),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("ProcessUrlEnabled", "PU", true),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("FilteringMode", "FM", RepeaterEntriesOperationMode.Automatic),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("Filters", "Fs", null)
]);
$Repeater.prototype.get_ViewItemTemplate = function() { return this._viewItemTemplate; };
$Repeater.prototype.get_EditItemTemplate = function() { return this._editItemTemplate; };
$Repeater.prototype.get_Value = function() { return this._value; };
$Repeater.prototype.get_Items = function() { return this._items || []; };
// The element that holds the items ("<id>_C", the ItemsContainer of the header).
$Repeater.prototype.get_ItemsContainer = function() { return $(this._id + "_C"); };
$Repeater.prototype.get_SerializedValue = function() { return JsonWriter.Serialize(this._value); };
// The first value (after Load) starts the repeater; a later one is displayed.
$Repeater.prototype.set_SerializedValue = function(value)
{
	this._value.Deserialize(value);
	if(this._items == null) this._Start();
	else this.Display();
};
// The names of the URL parameters of the page, the sort expression, the sort direction and the
// filters, and the filters' separators.
$Repeater.prototype.SetUrlParams = function(page, sortExpression, sortDirection, filters, pairsSeparator, nameValueSeparator)
{
	this._urlParams = {Page: page, SortExpression: sortExpression, SortDirection: sortDirection, Filters: filters, PairsSeparator: pairsSeparator, NameValueSeparator: nameValueSeparator};
};
// Runs a client event that the element names (a script, or one giving a function that is called
// with the repeater and the arguments).
$Repeater.prototype._RunClientEvent = function(name, args)
{
	var script = this._element.getAttribute(name);
	return String.IsNullOrEmpty(script) ? undefined : TELLAVEL.Turbo.RunClientEvent(script, this, args);
};
// Posts the server event and calls back with the answer once its scenario has applied it.
$Repeater.prototype._Post = function(name, args, argument, callback)
{
	var scenario = TELLAVEL.Turbo.GetScenario(this.get_Event(name).get_ScenarioId()), processed = scenario.D;
	scenario.D = function(s, response)
	{
		s.D = processed;
		TELLAVEL.Turbo.RunClientEvent(processed, s, response);
		callback(response);
	};
	return this.Raise(name, args, argument);
};
