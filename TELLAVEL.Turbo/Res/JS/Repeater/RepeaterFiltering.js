// $Repeater's filtering: a filter box's change (the Grid's filters) sets the filter of its
// expression, the value compared by the operator; an empty value removes it.
$Repeater.prototype._txtFilter_ValueChanged = function(e, expression, operator, useUrl)
{
	var box = e.target || e.srcElement;
	this.SetFilter(expression, operator, box.value, useUrl);
	return true;
};
// useUrl false keeps the filters out of the URL.
$Repeater.prototype.SetFilter = function(expression, operator, value, useUrl)
{
	var filters = this.get_Filters();
	filters.Remove(filters.First(function(f) { return f.E == expression; }));
	if(!String.IsNullOrEmpty(value)) filters.push(new RepeaterFilter(expression, operator, value));
	this._filtersInUrl = useUrl !== false;
	this.set_PageIndex(0);
	this._Requery(this.get_FilteringMode());
};
