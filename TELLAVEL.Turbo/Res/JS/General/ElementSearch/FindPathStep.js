// One step of a selector path (tag or *, .class, and the attribute and pseudo-class tests) and its
// combinator: how the element it matches stands to the one of the step before.
ElementSearch.FindPathStep = function(combinator)
{
	this._combinator = combinator;
	this._tag = null;
	this._classes = [];
	this._comparisons = [];
};
ElementSearch.FindPathStep.prototype.get_Combinator = function() { return this._combinator; };
ElementSearch.FindPathStep.prototype.set_Tag = function(tag) { this._tag = tag.toLowerCase(); };
ElementSearch.FindPathStep.prototype.AddClass = function(name) { this._classes.push(name); };
ElementSearch.FindPathStep.prototype.AddComparison = function(comparison) { this._comparisons.push(comparison); };
ElementSearch.FindPathStep.prototype.Matches = function(element)
{
	if(element.nodeType != 1 || this._tag != null && element.tagName.toLowerCase() != this._tag) return false;
	for(var i = 0; i < this._classes.length; ++i)
		if(!element.HasClass(this._classes[i])) return false;
	for(i = 0; i < this._comparisons.length; ++i)
		if(!this._comparisons[i].Matches(element)) return false;
	return true;
};
