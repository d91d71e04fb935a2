// $Repeater's sorting: its sorts (DeserializeSorts; their links sort on a click), Sort (the sorted
// expression again reverses the direction, another sorts ascending) and the entries sorted on the
// client where it may (the sorting mode).
$Repeater.prototype.DeserializeSorts = function(sorts)
{
	var self = this;
	this._sorts = JsonCompatibleCollection.Deserialize(sorts, RepeaterSortPair);
	this._sorts.forEach(function(sort)
	{
		sort.ControlIds.forEach(function(id)
		{
			Events.Add($(id), "click", function(e)
			{
				self.Sort(sort.Expression);
				if(e.preventDefault) e.preventDefault();
				return false;
			});
		});
	});
};
$Repeater.prototype.GetSortByExpression = function(expression)
{
	return this._sorts.First(function(s) { return s.Expression == expression; });
};
$Repeater.prototype.GetSortByUrlName = function(urlName)
{
	return this._sorts.First(function(s) { return s.UrlName == urlName; });
};
$Repeater.prototype.Sort = function(expression, direction)
{
	if(direction == null) direction = expression == this.get_SortExpression() ? 1 - this.get_SortDirection() : Direction.Ascending;
	this.set_SortExpression(expression);
	this.set_SortDirection(direction);
	this._Requery(this.get_SortingMode());
};
// Whether the client sorts or filters itself in that mode: ClientOnly, or Automatic when it holds
// every entry or no server handler loads them.
$Repeater.prototype._IsClient = function(mode)
{
	var m = RepeaterEntriesOperationMode;
	return mode == m.ClientOnly || mode == m.Automatic && (this._value.get_IsComplete() || !this._CanLoad());
};
// After the sort or the filters changed: where the server sorts and filters, the entries are
// loaded again; the URL is written and the entries displayed.
$Repeater.prototype._Requery = function(mode)
{
	if(!this._IsClient(mode) && this._CanLoad()) this._value.Clear();
	if(this._WriteUrl != null) this._WriteUrl();
	this.Display();
};
// The entries that the client shows itself filtered and sorted (null: it shows them as they are).
$Repeater.prototype._UpdateView = function()
{
	var filters = this.get_Filters(), expression = this.get_SortExpression(), descending = this.get_SortDirection() == Direction.Descending;
	var filter = filters.length > 0 && this._IsClient(this.get_FilteringMode());
	var sort = !String.IsNullOrEmpty(expression) && this._IsClient(this.get_SortingMode());
	this._view = !filter && !sort ? null : this._value.get_Entries().filter(function(e)
	{
		return e != null && (!filter || !filters.Any(function(f) { return !f.Matches(e); }));
	});
	if(sort) this._view.sort(function(a, b)
	{
		var x = TELLAVEL.Turbo.Data.GetValue(a, expression), y = TELLAVEL.Turbo.Data.GetValue(b, expression);
		if(typeof(x) != "number" || typeof(y) != "number")
		{
			x = x == null ? "" : String(x).toLowerCase();
			y = y == null ? "" : String(y).toLowerCase();
		}
		return (x < y ? -1 : x > y ? 1 : 0) * (descending ? -1 : 1);
	});
};
