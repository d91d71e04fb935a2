// One of the comma-separated alternatives of a selector: its steps, matched from the last (the
// element itself) back through its parent (">") or any ancestor (" ").
ElementSearch.FindPathOption = function()
{
	this._steps = [];
};
ElementSearch.FindPathOption.prototype.AddStep = function(step) { this._steps.push(step); };
ElementSearch.FindPathOption.prototype.Matches = function(element)
{
	return this._MatchesFrom(element, this._steps.length - 1);
};
ElementSearch.FindPathOption.prototype._MatchesFrom = function(element, index)
{
	var step = this._steps[index];
	if(!step.Matches(element)) return false;
	if(index == 0) return true;
	for(var e = element.parentNode; e != null && e.nodeType == 1; e = e.parentNode)
	{
		if(this._MatchesFrom(e, index - 1)) return true;
		if(step.get_Combinator() == ElementSearch.Combinator.Child) return false;
	}
	return false;
};
