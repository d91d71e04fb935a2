// A repeater's value as the server writes it (RepeaterValue.cs): N the number of entries, V the
// visible ones, F the index of the first entry held, E the entries by their fields' JSON names.
// The entries are kept by their property names, at their indices (nulls where not loaded).
function RepeaterValue()
{
	this._fields = [];
	this._entries = [];
	this._numEntries = 0;
	this._numVisible = null;
}
RepeaterValue.Inherit(BaseJsonSerializable);
// The fields: [property, JSON name, [child fields]] each.
RepeaterValue.prototype.SetFields = function(fields) { this._fields = fields; };
RepeaterValue.prototype.get_Entries = function() { return this._entries; };
RepeaterValue.prototype.GetEntry = function(index) { return this._entries[index] || null; };
RepeaterValue.prototype.get_NumEntries = function() { return Math.max(this._entries.length, this._numEntries); };
RepeaterValue.prototype.set_NumEntries = function(value) { this._numEntries = value; };
// Whether every entry is held.
RepeaterValue.prototype.get_IsComplete = function()
{
	return this._entries.length >= this._numEntries && !this._entries.Any(function(e) { return e == null; });
};
// An entry with the names changed one way or the other: toJson from property names to JSON names.
RepeaterValue.Convert = function(entry, fields, toJson)
{
	if(entry == null || fields.length == 0) return entry;
	if(entry instanceof Array) return entry.map(function(e) { return RepeaterValue.Convert(e, fields, toJson); });
	var result = {};
	for(var i = 0; i < fields.length; ++i)
	{
		var f = fields[i], from = f[toJson ? 0 : 1];
		if(from in entry) result[f[toJson ? 1 : 0]] = RepeaterValue.Convert(entry[from], f[2] || [], toJson);
	}
	return result;
};
RepeaterValue.prototype.ToJson = function(entry) { return RepeaterValue.Convert(entry, this._fields, true); };
// Puts the entries (by JSON names) from that index on, nulls filling a gap before them.
RepeaterValue.prototype.Put = function(first, entries)
{
	while(this._entries.length < first) this._entries.push(null);
	for(var i = 0; i < entries.length; ++i) this._entries[first + i] = RepeaterValue.Convert(entries[i], this._fields, false);
};
RepeaterValue.prototype.Clear = function() { this._entries = []; };
RepeaterValue.prototype.Add = function(entry)
{
	this._entries.push(entry);
	++this._numEntries;
};
RepeaterValue.prototype.Remove = function(entry)
{
	if(this._entries.Remove(entry)) --this._numEntries;
};
RepeaterValue.prototype.Deserialize = function(value)
{
	this._numEntries = value.N || 0;
	this._numVisible = value.V == null ? null : value.V;
	this._entries = [];
	this.Put(value.F || 0, value.E || []);
	return this;
};
RepeaterValue.prototype.SerializeContents = function(jw)
{
	for(var first = 0; first < this._entries.length && this._entries[first] == null; ++first);
	jw.PropertyName("N");
	jw.Value(this.get_NumEntries());
	if(this._numVisible != null)
	{
		jw.PropertyName("V");
		jw.Value(this._numVisible);
	}
	jw.PropertyName("F");
	jw.Value(first);
	jw.PropertyName("E");
	jw.Value(this.ToJson(this._entries.slice(first)));
};
