// A test of an element's attribute: [name] (it has the attribute) or [name=value]; #id is [id=id].
ElementSearch.AttributeComparison = function(name, operator, value)
{
	this._name = name;
	this._operator = operator;
	this._value = value;
};
ElementSearch.AttributeComparison.prototype.Matches = function(element)
{
	var value = element.getAttribute(this._name);
	return value != null && (this._operator == ElementSearch.AttributeOperator.Exists || String(value) == this._value);
};
