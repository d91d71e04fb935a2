// An item of a repeater: the nodes that a template made for an entry (the server's or the
// client's), numbered as the server numbers items' ids. Its elements' get_Container() gives the
// item, so that their scripts fire its commands (this.get_Container().FireCommand("Edit")).
function RepeaterItem(repeater, entry, number, nodes, edit)
{
	var self = this;
	this._repeater = repeater;
	this._entry = entry;
	this._number = number;
	this._nodes = nodes;
	this._edit = edit;
	var getContainer = function() { return self; };
	for(var i = 0; i < nodes.length; ++i)
		if(nodes[i].nodeType == 1) $(nodes[i]).PerformRecursive(function(e) { e.get_Container = getContainer; });
}
RepeaterItem.prototype.get_Repeater = function() { return this._repeater; };
RepeaterItem.prototype.get_Entry = function() { return this._entry; };
RepeaterItem.prototype.get_Number = function() { return this._number; };
RepeaterItem.prototype.get_Nodes = function() { return this._nodes; };
// Whether it shows the edit template.
RepeaterItem.prototype.get_IsEdit = function() { return this._edit; };
RepeaterItem.prototype.FireCommand = function(name, argument)
{
	return this._repeater.FireCommand(name, argument, this);
};
RepeaterItem.prototype.Remove = function()
{
	RepeaterItem.RemoveNodes(this._nodes);
};
// Removes the nodes; the validators among them no longer validate the page.
RepeaterItem.RemoveNodes = function(nodes)
{
	for(var i = 0; i < nodes.length; ++i)
	{
		if(nodes[i].nodeType == 1 && typeof($BaseValidator) == "function")
			$(nodes[i]).PerformRecursive(function(e) { delete $BaseValidator.All[e.id]; });
		if(nodes[i].parentNode != null) nodes[i].parentNode.removeChild(nodes[i]);
	}
};
// Whether the controls among its nodes that validate (validators) find their values valid.
RepeaterItem.prototype.Validate = function()
{
	var valid = true;
	for(var i = 0; i < this._nodes.length; ++i)
		if(this._nodes[i].nodeType == 1) $(this._nodes[i]).PerformRecursive(function(e)
		{
			if(e.$$ != null && e.$$.Validate != null) valid = e.$$.Validate() && valid;
		});
	return valid;
};
