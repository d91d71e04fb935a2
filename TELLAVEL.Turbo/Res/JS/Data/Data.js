// Binding data to controls (TELLAVEL.Turbo.Data): the value at a property path of an entry, the
// value as a binding shows it, a control shown from its binding and its value stored back.
General.Namespace("TELLAVEL.Turbo").Data = {
	// The parts of a path ("A.B"), empty ones left out.
	GetParts: function(path)
	{
		var parts = [], matches = /[^.]+/.Matches(path || "");
		for(var i = 0; i < matches.length; ++i) parts.push(matches[i][0]);
		return parts;
	},
	// The value at the path, or null where a part of it is missing.
	GetValue: function(obj, path)
	{
		var parts = TELLAVEL.Turbo.Data.GetParts(path);
		for(var i = 0; i < parts.length && obj != null; ++i) obj = obj[parts[i]];
		return obj == null ? null : obj;
	},
	SetValue: function(obj, path, value)
	{
		var parts = TELLAVEL.Turbo.Data.GetParts(path), last = parts.pop();
		for(var i = 0; i < parts.length; ++i) obj = obj[parts[i]] = obj[parts[i]] || {};
		obj[last] = value;
	},
	// Through the binding's Format; else, for a String binding, as text (null gives "", booleans
	// "True" and "False" as on the server).
	Format: function(binding, value)
	{
		if(!String.IsNullOrEmpty(binding.Format)) return String.Format(binding.Format, value);
		if(binding.BindingType != DataType.String) return value;
		return value == null ? "" : typeof(value) == "boolean" ? (value ? "True" : "False") : String(value);
	},
	// Shows the values of the fields that the binding and its property bindings name;
	// evaluate(path) gives a field's value.
	Bind: function(control, binding, evaluate)
	{
		var data = TELLAVEL.Turbo.Data;
		if(binding.Has(DataDirection.Bind) && !String.IsNullOrEmpty(binding.Field))
		{
			var value = data.Format(binding, evaluate(binding.Field));
			if(control.set_Checked != null) control.set_Checked(String(value).toLowerCase() == "true");
			else control.set_SerializedValue(value);
		}
		for(var i = 0; i < binding.Properties.length; ++i)
		{
			var pb = binding.Properties[i];
			if(pb.Has(DataDirection.Bind) && !String.IsNullOrEmpty(pb.Field))
				control["set_" + pb.PropertyName](data.Format(pb, evaluate(pb.Field)));
		}
	},
	// Stores the control's value into the entry's field, as the binding's storing type.
	Store: function(control, binding, entry)
	{
		if(!binding.Has(DataDirection.Store) || String.IsNullOrEmpty(binding.Field)) return;
		var value = control.get_Checked != null ? control.get_Checked() : control.get_SerializedValue();
		if(binding.StoringType == DataType.Integer) value = parseInt(value, 10);
		else if(binding.StoringType == DataType.Double || binding.StoringType == DataType.Currency) value = parseFloat(value);
		TELLAVEL.Turbo.Data.SetValue(entry, binding.Field, value);
	}
};
