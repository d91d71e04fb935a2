// $Repeater's paging, as the server's Repeater computes it: the pages, the range of entries shown
// and of page buttons, and the entries loaded through the LoadEntries event where missing.
// The number of what is paged: the entries shown (filtered on the client), or all of them.
$Repeater.prototype._GetCount = function()
{
	return this._view != null ? this._view.length : this._value.get_NumEntries();
};
$Repeater.prototype._GetEntry = function(index)
{
	return this._view != null ? this._view[index] : this._value.GetEntry(index);
};
$Repeater.prototype.get_NumPages = function()
{
	var size = this.get_Pager().Size;
	return size == 0 ? 1 : ((this._GetCount() - 1) / size | 0) + 1;
};
$Repeater.prototype.get_ActualPageIndex = function()
{
	return Math.max(0, Math.min(this.get_NumPages() - 1, this.get_PageIndex()));
};
$Repeater.prototype.get_EntriesRange = function()
{
	var size = this.get_Pager().Size, count = this._GetCount(), a = size * this.get_ActualPageIndex();
	return size == 0 ? new Range(0, count) : new Range(a, Math.min(count, a + size));
};
// A window of ButtonCount page buttons around the page, moved inward at either end.
$Repeater.prototype.get_PagesRange = function()
{
	var count = this.get_Pager().ButtonCount, half = count / 2 | 0, page = this.get_ActualPageIndex(), pages = this.get_NumPages();
	return new Range(Math.max(0, Math.min(page - half, pages - count)), Math.min(pages, Math.max(page + half + 1, count)));
};
$Repeater.prototype.SetPage = function(index)
{
	this.set_PageIndex(index);
	if(this._WriteUrl != null) this._WriteUrl();
	this.Display();
};
// Whether a server handler loads entries.
$Repeater.prototype._CanLoad = function()
{
	var e = this.get_Event("LoadEntries");
	return e != null && e.get_IsServer();
};
// Loads the entries of the range from the first missing one on (the server's EnsureEntriesLoaded),
// then calls back; gives false when none is missing or none can be loaded.
$Repeater.prototype._LoadRange = function(range, callback)
{
	var value = this._value, self = this, start = -1;
	if(this._view != null || !this._CanLoad()) return false;
	for(var i = range.get_Start(); i < range.get_End() && start == -1; ++i)
		if(value.GetEntry(i) == null) start = i;
	if(start == -1) return false;
	this._Post("LoadEntries", null, {F: start, N: range.get_End() - start}, function(response)
	{
		var m = response.get_Result() || {};
		value.Put(m.F, m.E || []);
		if(m.T != null) value.set_NumEntries(m.T);
		callback.call(self);
	});
	return true;
};
