// A template as the server writes it (BaseMarkupTemplate: N name, M markup, S script). Instantiate
// makes its nodes for a container: the markup parsed as the container's contents (rows stay rows
// in a table) with its ids renamed, the page's states of its controls copied to the new ids, and
// its script run.
function Template(name)
{
	this._name = name;
	this._markup = "";
	this._script = "";
}
Template.prototype.get_Name = function() { return this._name; };
Template.prototype.get_Markup = function() { return this._markup; };
Template.prototype.get_Script = function() { return this._script; };
Template.prototype.Deserialize = function(value)
{
	this._name = value.N;
	this._markup = value.M || "";
	this._script = value.S || "";
	return this;
};
// The text with each [from, to] replacement made.
Template.Rename = function(text, replacements)
{
	for(var i = 0; i < replacements.length; ++i) text = text.Replace(replacements[i][0], replacements[i][1]);
	return text;
};
// Gives the controls among the nodes the page's states of the template's controls they were made
// from (their ids in them renamed too), where they have none.
Template.CopyStates = function(nodes, replacements)
{
	var common = TELLAVEL.Turbo.Common, back = replacements.map(function(r) { return [r[1], r[0]]; });
	for(var i = 0; i < nodes.length; ++i)
		if(nodes[i].nodeType == 1) $(nodes[i]).PerformRecursive(function(e)
		{
			var original = e.id == "" ? null : common.GetState(Template.Rename(e.id, back));
			if(original != null && common.GetState(e.id) == null)
				common._states[e.id] = window.eval("(" + Template.Rename(JsonWriter.Serialize(original), replacements) + ")");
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
	Template.CopyStates(nodes, replacements);
	if(this._script != "") TELLAVEL.Turbo.RunScript(Template.Rename(this._script, replacements));
	return nodes;
};
