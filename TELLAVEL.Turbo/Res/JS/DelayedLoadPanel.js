// $DelayedLoadPanel (DelayedLoadPanel.cs): shows its Initial template until the page has loaded, then
// raises its server event Display; the answer puts its Content in place and calls window_Load
// again, which now raises DisplayComplete.
function $DelayedLoadPanel(id)
{
	$BaseComplexControl.call(this, id);
}
$DelayedLoadPanel.Inherit($BaseComplexControl);
$BaseControl.Define($DelayedLoadPanel, [new TELLAVEL.Turbo.Controls.PropertyDefinition("Displayed", "D", false)]);
$BaseComplexControl.DefineEvents($DelayedLoadPanel, ["Display", "DisplayComplete"]);
$DelayedLoadPanel.prototype.Load = function()
{
	var self = this;
	Events.Add(window, "load", function() { self.window_Load(); });
};
$DelayedLoadPanel.prototype.window_Load = function()
{
	if(this.get_Displayed()) this.Raise("DisplayComplete", {});
	else this.Raise("Display");
};
