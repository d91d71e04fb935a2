// A template as the server writes it (BaseMarkupTemplate: N name, M markup, S script). The page's
// states of its controls (by their ids in the markup) are kept when it is read. Instantiate makes
// its nodes for a container: the markup parsed as the container's contents (rows stay rows in a
// table) with its ids renamed, the states given to the new controls, and its script run.
function Template(name)
{
	this._name = name;
	this._markup = "";
	this._script = "";
}
// The states of the templates' controls, by their ids in the templates.
Template.States = {};
Template.prototype.get_Name = function() { return this._name; };
Template.prototype.get_Markup = function() { return this._markup; };
Template.prototype.get_Script = function() { return this._script; };
Template.prototype.Deserialize = function(value)
{
	this._name = value.N;
	this._markup = value.M || "";
	this._script = value.S || "";
	var ids = /\sid="([^"]+)"/.Matches(this._markup);
	for(var i = 0; i < ids.length; ++i)
	{
		var state = TELLAVEL.Turbo.Common.GetState(ids[i][1]);
		if(state != null) Template.States[ids[i][1]] = state;
	}
	return this;
};
// The text with each [from, to] replacement made.
Template.Rename = function(text, replacements)
{
	for(var i = 0; i < replacements.length; ++i) text = text.Replace(replacements[i][0], replacements[i][1]);
	return text;
};
// Gives the controls among the nodes (made from a template with those replacements) the states of
// the template's controls, their ids in them renamed too: as the page's states, for the controls
// that read theirs, and as the elements' _state.
Template.Adopt = function(nodes, replacements)
{
	var back = replacements.map(function(r) { return [r[1], r[0]]; });
	for(var i = 0; i < nodes.length; ++i)
		if(nodes[i].nodeType == 1) $(nodes[i]).PerformRecursive(function(e)
		{
			var state = e.id == "" ? null : Template.States[Template.Rename(e.id, back)];
			if(state == null) return;
			e._state = window.eval("(" + Template.Rename(JsonWriter.Serialize(state), replacements) + ")");
			TELLAVEL.Turbo.Common.SetState(e.id, e._state);
		});
};
// Puts the nodes before "before" (at the end of the container with none) and gives them.
Template.prototype.Instantiate = function(container, replacements, before)
{
	var holder = document.createElement(container.tagName), nodes = [];
	holder.innerHTML = Template.Rename(this._markup, replacements);
	while(holder.firstChild != null)
	{
		nodes.push(holder.firstChild);
		container.insertBefore(holder.firstChild, before || null);
	}
	Template.Adopt(nodes, replacements);
	if(this._script != "") TELLAVEL.Turbo.RunScript(Template.Rename(this._script, replacements));
	return nodes;
};
