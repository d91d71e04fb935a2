// The answer to an Ajax post: a script object literal, then each external string after "<!>",
// which the object names as <variable>[n]. E control state, H hash, O controls, U update panels,
// M and C results, S new scenarios, R scripts; V the validators' states when the page is invalid.
function AjaxResponse()
{
	this.E = null; this.H = null; this.O = []; this.U = []; this.M = null; this.C = null; this.S = []; this.R = []; this.V = null;
}
AjaxResponse.Inherit(BaseJsonDeserializable);
AjaxResponse.prototype.DeserializeContent = function(name, value)
{
	this[name] = value;
};
AjaxResponse.prototype.get_IsValid = function() { return this.V == null; };
AjaxResponse.prototype.get_Result = function() { return this.M; };
AjaxResponse.prototype.get_CustomResult = function() { return this.C; };
// Reads the answer's text.
AjaxResponse.Parse = function(text)
{
	var parts = text.split("<!>"), literal = parts.shift();
	var variable = AjaxResponse.FindExternalVariable(literal) || "__JE";
	var value = new Function(variable, "return (" + literal + ");")(parts);
	return new AjaxResponse().Deserialize(value);
};
// The name before the first "[" outside a string: the variable that holds the external strings.
AjaxResponse.FindExternalVariable = function(literal)
{
	var quote = null;
	for(var i = 0; i < literal.length; ++i)
	{
		var c = literal.charAt(i);
		if(quote != null)
		{
			if(c == "\\") ++i;
			else if(c == quote) quote = null;
		}
		else if(c == "\"" || c == "'") quote = c;
		else if(c == "[" && /[\w$]/.test(literal.charAt(i - 1)))
			return /[\w$]+$/.exec(literal.substring(0, i))[0];
	}
	return null;
};
