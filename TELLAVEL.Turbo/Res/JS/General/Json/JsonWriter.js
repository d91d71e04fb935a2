// Writes JSON: objects, arrays, property names and values, checking that they come in order.
function JsonWriter()
{
	this._sb = new StringBuilder();
	this._states = [];
	this._first = true;
}
JsonWriter.prototype._BeforeValue = function()
{
	var state = this._states[this._states.length - 1];
	if(state == "Object") Throw("JsonWriter: a value in an object needs a property name first.");
	if(state == "Array" && !this._first) this._sb.Append(",");
	if(state == "Property") this._states.pop();
	this._first = false;
};
JsonWriter.prototype.StartObject = function()
{
	this._BeforeValue();
	this._states.push("Object");
	this._first = true;
	this._sb.Append("{");
};
JsonWriter.prototype.EndObject = function()
{
	if(this._states.pop() != "Object") Throw("JsonWriter: no object to end.");
	this._first = false;
	this._sb.Append("}");
};
JsonWriter.prototype.StartArray = function()
{
	this._BeforeValue();
	this._states.push("Array");
	this._first = true;
	this._sb.Append("[");
};
JsonWriter.prototype.EndArray = function()
{
	if(this._states.pop() != "Array") Throw("JsonWriter: no array to end.");
	this._first = false;
	this._sb.Append("]");
};
JsonWriter.prototype.PropertyName = function(name)
{
	if(this._states[this._states.length - 1] != "Object") Throw("JsonWriter: a property name belongs in an object.");
	if(!this._first) this._sb.Append(",");
	this._sb.Append(JsonWriter.Quote(name)).Append(":");
	this._states.push("Property");
	this._first = true;
};
// Writes a string, number, boolean, null, date, array, plain object or IJsonSerializable.
JsonWriter.prototype.Value = function(value)
{
	if(value != null && typeof(IJsonSerializable) == "function" && typeof(value.constructor) == "function" && value.constructor.IsInherit(IJsonSerializable))
	{
		value.Serialize(this);
		return;
	}
	if(value instanceof Array)
	{
		this.StartArray();
		for(var i = 0; i < value.length; ++i) this.Value(value[i]);
		this.EndArray();
		return;
	}
	if(value != null && typeof(value) == "object" && !(value instanceof Date))
	{
		this.StartObject();
		for(var name in value)
			if(value.hasOwnProperty(name) && typeof(value[name]) != "function")
			{
				this.PropertyName(name);
				this.Value(value[name]);
			}
		this.EndObject();
		return;
	}
	this._BeforeValue();
	if(value == null) this._sb.Append("null");
	else if(typeof(value) == "string") this._sb.Append(JsonWriter.Quote(value));
	else if(value instanceof Date) this._sb.Append(JsonWriter.Quote(value.toISOString()));
	else if(typeof(value) == "number" && !isFinite(value)) this._sb.Append("null");
	else this._sb.Append(String(value));
};
JsonWriter.prototype.ToString = function()
{
	return this._sb.ToString();
};
JsonWriter.Quote = function(s)
{
	return "\"" + String(s).replace(/[\\"\u0000-\u001f\u2028\u2029]/g, function(c)
	{
		var code = c.charCodeAt(0).toString(16);
		return c == "\\" || c == "\"" ? "\\" + c : "\\u" + "0000".substring(code.length) + code;
	}) + "\"";
};
// The JSON text of a value.
JsonWriter.Serialize = function(value)
{
	var jw = new JsonWriter();
	jw.Value(value);
	return jw.ToString();
};
