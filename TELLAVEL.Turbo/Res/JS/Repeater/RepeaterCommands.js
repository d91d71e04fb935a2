// $Repeater's commands (FireCommand, from its sort controls and from its items' controls): Sort,
// Edit and Cancel (the item made again from the edit or the view template), Update (the edit
// item's values stored into its entry, or a new one, posted by ItemUpdated or ItemAdded), Delete
// (posted by ItemDeleted); any other posts by Command with the argument that GetArgumentByEntry
// gives for the item's entry. Gives false, to cancel the control's own action.
$Repeater.prototype.FireCommand = function(name, argument, item)
{
	var entry = item == null ? null : item.get_Entry();
	switch(name)
	{
		case "Sort":
			this.Sort(argument);
			break;
		case "Edit":
			this._Replace(item, true);
			break;
		case "Cancel":
			this._Replace(item, entry == null);
			break;
		case "Update":
			if(!item.get_IsEdit() || !item.Validate()) break;
			var isNew = entry == null;
			if(isNew) entry = item._entry = {};
			DataTemplate.Store(item.get_Nodes(), entry);
			if(isNew) this._value.Add(entry);
			this.Raise(isNew ? "ItemAdded" : "ItemUpdated", new RepeaterItemEventArgs(item), this._value.ToJson(entry));
			if(isNew) this.Display();
			else this._Replace(item, false);
			break;
		case "Delete":
			this.Raise("ItemDeleted", new RepeaterItemEventArgs(item), this._value.ToJson(entry));
			this._value.Remove(entry);
			this.Display();
			break;
		default:
			var args = new EntryArgumentEventArgs(entry, argument != null || entry == null ? argument : JsonWriter.Serialize(this._value.ToJson(entry)));
			this._RunClientEvent("GetArgumentByEntry", args);
			this.Raise("Command", args, {C: name, A: args.get_Argument()});
			break;
	}
	return false;
};
