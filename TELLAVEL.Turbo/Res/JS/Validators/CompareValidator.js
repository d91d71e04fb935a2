// $CompareValidator: compares the validated control's value, as its Type (Ty), with a comparison
// value (CV1, CV2) or the value of a comparison control (CC1, CC2), as MainValueUsage MV and
// SecondValueUsage SV pick them, by its Operator (O), Negated (N): the server's rules. A value
// that is not of the type is invalid; numbers and dates are read as the invariant culture writes
// them (dates y-m-d or m/d/y, without a time).
function $CompareValidator(id)
{
	$BaseValidator.call(this, id);
}
$CompareValidator.Inherit($BaseValidator);
// The server's ValidationCompareOperator and ValidationValueUsage.
$CompareValidator.Operator = {EqualText: 0, Equal: 11, GreaterThan: 13, GreaterThanEqual: 14, Between: 17, BetweenOrEqual: 18, Contains: 21, IsContained: 23, DataTypeCheck: 31};
$CompareValidator.ValueUsage = {FirstValue: 0, SecondValue: 1, FirstControl: 2, SecondControl: 3};
$BaseControl.Define($CompareValidator, [
	new TELLAVEL.Turbo.Controls.PropertyDefinition("Operator", "O", $CompareValidator.Operator.EqualText),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("Negated", "N", false),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("Type", "Ty", DataType.String),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("ComparisonValue1", "CV1", null),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("ComparisonValue2", "CV2", null),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("ComparisonControl1Id", "CC1", null),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("ComparisonControl2Id", "CC2", null),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("MainValueUsage", "MV", $CompareValidator.ValueUsage.FirstValue),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("SecondValueUsage", "SV", $CompareValidator.ValueUsage.SecondValue)
]);
// What Integer, Double and Currency (without "$" and ",") accept, as .NET's Convert reads them.
$CompareValidator.Patterns = {1: /^\s*[-+]?\d+\s*$/, 2: /^\s*[-+]?(\d[\d,]*\.?\d*|\.\d+)([eE][-+]?\d+)?\s*$/, 4: /^\s*[-+]?(\d+\.?\d*|\.\d+)\s*$/};
// The value as the Type (a date as its time), or throws when it is not of the type.
$CompareValidator.prototype.Convert = function(value)
{
	var s = String(Coalesce(value, "")), type = this.get_Type();
	if(type == DataType.String) return s;
	if(type == DataType.Date) return $CompareValidator.ParseDate(s);
	if(type == DataType.Currency) s = s.replace(/[,$]/g, "");
	if($CompareValidator.Patterns[type] == null || !$CompareValidator.Patterns[type].test(s)) Throw("Not a value of the type: " + s);
	return parseFloat(s.replace(/,/g, ""));
};
$CompareValidator.ParseDate = function(s)
{
	var m = /^\s*(\d{4})[-\/.](\d{1,2})[-\/.](\d{1,2})\s*$/.exec(s), us = /^\s*(\d{1,2})\/(\d{1,2})\/(\d{4})\s*$/.exec(s);
	var parts = m ? [m[1], m[2], m[3]] : us ? [us[3], us[1], us[2]] : [0, 0, 0], date = new Date(0);
	date.setFullYear(parts[0], parts[1] - 1, parts[2]);
	if(!(m || us) || date.getMonth() != parts[1] - 1 || date.getDate() != parts[2]) Throw("Not a date: " + s);
	date.setHours(0, 0, 0, 0);
	return date.getTime();
};
$CompareValidator.Compare = function(a, b)
{
	return typeof(a) == "string" ? a.localeCompare(b) : (a < b ? -1 : (a > b ? 1 : 0));
};
// A comparison value or the value of a comparison control; a missing control gives null.
$CompareValidator.prototype.GetComparisonValue = function(usage)
{
	var u = $CompareValidator.ValueUsage;
	switch(usage)
	{
		case u.FirstValue: return this.get_ComparisonValue1();
		case u.SecondValue: return this.get_ComparisonValue2();
		case u.FirstControl: return $BaseValidator.GetValue(this.get_ComparisonControl1Id());
		case u.SecondControl: return $BaseValidator.GetValue(this.get_ComparisonControl2Id());
	}
	Throw("Unknown ValidationValueUsage.");
};
$CompareValidator.prototype.DoValidate = function(value)
{
	var o = $CompareValidator.Operator, op = this.get_Operator(), negated = this.get_Negated(), valid = false;
	if((op == o.Contains || op == o.IsContained) && this.get_Type() != DataType.String)
		Throw("Unable to apply 'contain' operators to data types other than string.");
	try
	{
		var main = this.GetComparisonValue(this.get_MainValueUsage()), c1, c2 = 0;
		switch(op)
		{
			case o.Equal:
				valid = (this.Convert(main) === this.Convert(value)) != negated;
				break;
			case o.EqualText:
				valid = (String(Coalesce(value, "")) == String(Coalesce(main, ""))) != negated;
				break;
			case o.GreaterThan:
			case o.GreaterThanEqual:
			case o.Between:
			case o.BetweenOrEqual:
				c1 = $CompareValidator.Compare(this.Convert(value), this.Convert(main));
				if(op == o.Between || op == o.BetweenOrEqual)
					c2 = $CompareValidator.Compare(this.Convert(value), this.Convert(this.GetComparisonValue(this.get_SecondValueUsage())));
				if(op == o.GreaterThan) valid = negated ? c1 < 0 : c1 > 0;
				if(op == o.GreaterThanEqual) valid = negated ? c1 <= 0 : c1 >= 0;
				// Negated is not the complement: a value at a bound is invalid both ways.
				if(op == o.Between) valid = negated ? c1 < 0 || c2 > 0 : c1 > 0 && c2 < 0;
				if(op == o.BetweenOrEqual) valid = negated ? c1 <= 0 || c2 >= 0 : c1 >= 0 && c2 <= 0;
				break;
			case o.Contains:
			case o.IsContained:
				var s1 = String(Coalesce(value, "")).toLowerCase(), s2 = String(Coalesce(main, "")).toLowerCase();
				valid = ((op == o.Contains ? s1.indexOf(s2) : s2.indexOf(s1)) != -1) != negated;
				break;
			case o.DataTypeCheck:
				try
				{
					this.Convert(value);
					valid = !negated;
				}
				catch(e)
				{
					valid = negated;
				}
				break;
		}
	}
	catch(ex)
	{
		valid = false;
	}
	this.set_IsValid(valid);
};
