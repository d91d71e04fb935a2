// A filter of a repeater's entries as the server writes it (RepeaterFilter.cs): E the expression
// (the property path), O the operator, V the value. Matches tells an entry that passes it; texts
// compare without case.
function RepeaterFilter(expression, operator, value)
{
	this.E = expression;
	this.O = operator;
	this.V = value;
}
RepeaterFilter.prototype.Deserialize = function(value)
{
	this.E = value.E;
	this.O = value.O;
	this.V = value.V;
	return this;
};
RepeaterFilter.prototype.Matches = function(entry)
{
	var value = TELLAVEL.Turbo.Data.GetValue(entry, this.E), op = RepeaterFilterOperator;
	if(this.O >= op.Greater)
	{
		var a = Number.TryParse(value), b = Number.TryParse(this.V);
		if(a == null || b == null) return false;
		return this.O == op.Greater ? a > b : this.O == op.GreaterOrEqual ? a >= b : this.O == op.Less ? a < b : a <= b;
	}
	var text = (value == null ? "" : String(value)).toLowerCase(), v = (this.V || "").toLowerCase();
	if(this.O == op.Contains) return text.Contains(v);
	if(this.O == op.StartsWith) return text.indexOf(v) == 0;
	if(this.O == op.EndsWith) return text.EndsWith(v);
	return text == v;
};
