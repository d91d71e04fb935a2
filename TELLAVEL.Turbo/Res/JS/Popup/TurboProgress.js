// $TurboProgress (TurboProgress.cs): shown while a post of a scenario that lists it (the scenario's
// T) has gone on for longer than DisplayTimeout (DT, milliseconds); hidden when the answer comes.
function $TurboProgress(id)
{
	$BaseComplexControl.call(this, id);
	this._posts = 0;
	this._timer = null;
	this.set_Shown(false);
}
$TurboProgress.Inherit($BaseComplexControl);
$TurboProgress.prototype.get_Shown = function() { return this._element.style.display != "none"; };
$TurboProgress.prototype.set_Shown = function(value) { this._element.style.display = value ? "" : "none"; };
$BaseControl.Define($TurboProgress, [
	new TELLAVEL.Turbo.Controls.PropertyDefinition("Shown", "S", false),
	new TELLAVEL.Turbo.Controls.PropertyDefinition("DisplayTimeout", "DT", 0)
]);
// A post of one of its scenarios starts (posting true) or has its answer (false).
$TurboProgress.prototype.Post = function(posting)
{
	var self = this;
	this._posts += posting ? 1 : -1;
	if(posting && this._posts == 1) this._timer = window.setTimeout(function() { self.set_Shown(true); }, this.get_DisplayTimeout());
	if(this._posts == 0)
	{
		window.clearTimeout(this._timer);
		this.set_Shown(false);
	}
};
// The post scenarios call this when they post and when their answer comes.
TELLAVEL.Turbo.Progress = function(scenario, posting)
{
	for(var i = 0; i < scenario.T.length; ++i)
	{
		var control = $$(scenario.T[i]);
		if(control instanceof $TurboProgress) control.Post(posting);
	}
};
