// $Repeater's page, sort and filters kept in the location's hash under the URL parameters' names
// (SetUrlParams; the server reads the same from the query string): the page from 1, the sort's URL
// name, the direction's number, the filters as "<url name>:<operator>:<value>" joined by ";" (the
// separators given). Read at the start and when the hash changes; written when they change.
$Repeater.prototype._ReadUrl = function()
{
	var p = this._urlParams, self = this;
	if(p == null) return false;
	if(this._hashHandler == null)
	{
		var joiner = new EventJoiner(function() { if(location.hash != this._hash) this._ReadUrl(); }, this);
		this._hashHandler = new HashChangeHandler(function() { joiner.Call(); });
	}
	var get = function(name) { return String.IsNullOrEmpty(name) ? null : location.GetHashParam(name); };
	var page = get(p.Page), expression = get(p.SortExpression), direction = get(p.SortDirection), filters = get(p.Filters);
	this._hash = location.hash;
	if(page == null && expression == null && direction == null && filters == null) return false;
	if(page != null) this.set_PageIndex(parseInt(page, 10) - 1);
	if(expression != null) this.set_SortExpression((this.GetSortByUrlName(expression) || {}).Expression);
	if(direction != null) this.set_SortDirection(parseInt(direction, 10));
	if(filters != null) this.set_Filters(filters.split(p.PairsSeparator).filter(function(pair) { return pair != ""; }).map(function(pair)
	{
		var nv = pair.split(p.NameValueSeparator);
		return new RepeaterFilter((self.GetSortByUrlName(nv[0]) || {}).Expression, parseInt(nv[1], 10), nv.slice(2).join(p.NameValueSeparator));
	}));
	if((expression != null && !this._IsClient(this.get_SortingMode()) || filters != null && !this._IsClient(this.get_FilteringMode())) && this._CanLoad()) this._value.Clear();
	this.Display();
	return true;
};
$Repeater.prototype._WriteUrl = function()
{
	var p = this._urlParams, hash = "?" + location.hash.replace(/^#/, ""), self = this, sort = this.GetSortByExpression(this.get_SortExpression());
	if(p == null) return;
	if(!String.IsNullOrEmpty(p.Page)) hash = UrlHelper.EnsureParameter(hash, p.Page, this.get_PageIndex() + 1);
	if(!String.IsNullOrEmpty(p.SortExpression) && sort != null) hash = UrlHelper.EnsureParameter(hash, p.SortExpression, sort.UrlName);
	if(!String.IsNullOrEmpty(p.SortDirection) && sort != null) hash = UrlHelper.EnsureParameter(hash, p.SortDirection, this.get_SortDirection());
	if(!String.IsNullOrEmpty(p.Filters) && this._filtersInUrl)
		hash = UrlHelper.EnsureParameter(hash, p.Filters, encodeURIComponent(this.get_Filters().map(function(f)
		{
			return [self.GetSortByExpression(f.E).UrlName, f.O, f.V].join(p.NameValueSeparator);
		}).join(p.PairsSeparator)));
	hash = hash.substring(1).replace(/^&/, "");
	this._hash = "#" + hash;
	UrlHelper.SetHash(hash);
};
