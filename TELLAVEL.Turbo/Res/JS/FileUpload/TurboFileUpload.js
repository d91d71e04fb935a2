// TELLAVEL.Turbo.FileUpload: the uploads that run on the page. An event raised while one runs
// posts when the last has ended, so that the post carries their files.
TELLAVEL.Turbo.FileUpload = {
	_running: 0,
	_waiting: [],
	_raiseEvent: TELLAVEL.Turbo.RaiseEvent,
	Begin: function()
	{
		++this._running;
	},
	End: function()
	{
		if(--this._running > 0) return;
		var waiting = this._waiting;
		this._waiting = [];
		for(var i = 0; i < waiting.length; ++i) this._raiseEvent.apply(TELLAVEL.Turbo, waiting[i]);
	}
};
TELLAVEL.Turbo.RaiseEvent = function(sender, eventName, argument, scenarioId)
{
	var uploads = TELLAVEL.Turbo.FileUpload;
	if(uploads._running == 0) return uploads._raiseEvent(sender, eventName, argument, scenarioId);
	uploads._waiting.push([sender, eventName, argument, scenarioId]);
	return false;
};
