// $TabContainer: the object of a TabContainer: a strip of tab headers (its first child) over the
// panels (its second child), of which the active one shows. A click on a header (the server writes
// it) makes that tab active; the active tab's index is the client property A.
function $TabContainer(id)
{
	$BaseComplexControl.call(this, id);
}
$TabContainer.Inherit($BaseComplexControl);
$BaseControl.Define($TabContainer, [new TELLAVEL.Turbo.Controls.PropertyDefinition("ActiveTabIndex", "A", 0)]);
// The panels' elements (each panel's init script stands between them).
$TabContainer.prototype.GetPanels = function()
{
	var panels = [], children = this._element.children[1].children;
	for(var i = 0; i < children.length; ++i)
		if(children[i].tagName.toLowerCase() != "script") panels.push(children[i]);
	return panels;
};
$TabContainer.prototype.get_ActiveTabIndex = function()
{
	var panels = this.GetPanels();
	for(var i = 0; i < panels.length; ++i)
		if(panels[i].style.display != "none") return i;
	return 0;
};
$TabContainer.prototype.set_ActiveTabIndex = function(index)
{
	var tabs = this._element.children[0].children, panels = this.GetPanels();
	for(var i = 0; i < panels.length; ++i)
	{
		panels[i].style.display = i == index ? "" : "none";
		if(i == index) tabs[i].AddClass("active");
		else tabs[i].RemoveClass("active");
	}
};
