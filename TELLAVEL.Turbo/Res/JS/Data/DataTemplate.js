// A template whose controls show an entry's data: after Instantiate, each control whose state
// gives a binding (D) shows the fields it names; Store puts the values back into an entry.
function DataTemplate(name)
{
	Template.call(this, name);
}
DataTemplate.Inherit(Template);
// The bindings of the controls among the nodes, as [control, binding] pairs.
DataTemplate.GetBindings = function(nodes)
{
	var list = [];
	for(var i = 0; i < nodes.length; ++i)
		if(nodes[i].nodeType == 1) $(nodes[i]).PerformRecursive(function(e)
		{
			if(e._state != null && e._state.D != null) list.push([$$(e), TELLAVEL.Turbo.FieldBinding.From(e._state.D)]);
		});
	return list;
};
// evaluate(path) gives the value of a field.
DataTemplate.prototype.Instantiate = function(container, replacements, before, evaluate)
{
	var nodes = Template.prototype.Instantiate.call(this, container, replacements, before), bindings = DataTemplate.GetBindings(nodes);
	for(var i = 0; i < bindings.length; ++i) TELLAVEL.Turbo.Data.Bind(bindings[i][0], bindings[i][1], evaluate);
	return nodes;
};
DataTemplate.Store = function(nodes, entry)
{
	var bindings = DataTemplate.GetBindings(nodes);
	for(var i = 0; i < bindings.length; ++i) TELLAVEL.Turbo.Data.Store(bindings[i][0], bindings[i][1], entry);
};
