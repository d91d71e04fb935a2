// Reading a JSON array of items: each value becomes an object of the item class (through its
// Deserialize) or stays as it is with none. The list is an array, so JsonWriter writes it back.
var JsonCompatibleCollection = {
	Deserialize: function(values, itemType)
	{
		var list = [];
		for(var i = 0; values != null && i < values.length; ++i)
			list.push(itemType == null ? values[i] : new itemType().Deserialize(values[i]));
		return list;
	}
};
