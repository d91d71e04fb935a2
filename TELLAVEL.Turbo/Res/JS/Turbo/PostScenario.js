// A post scenario as the page script describes it (PostScenario.SerializeContents): I id, P url,
// V verb, M mode, H send the hash, S send the control state, C validate (false: no), L clean,
// Pi Pe R D O client events (posting, posted, response, response processed, error), G validation
// groups, T progress controls, W the controls it posts.
TELLAVEL.Turbo.PostScenario = function PostScenario(description)
{
	for(var name in description) this[name] = description[name];
	this.W = this.W || [];
	this.G = this.G || [];
	this.T = this.T || [];
	this._response = null;
};
TELLAVEL.Turbo.PostScenario.prototype.get_Id = function() { return this.I; };
TELLAVEL.Turbo.PostScenario.prototype.get_HttpVerb = function() { return this.V == null ? HttpVerb.Post : this.V; };
TELLAVEL.Turbo.PostScenario.prototype.get_PostMode = function() { return this.M == null ? PostMode.Ajax : this.M; };
TELLAVEL.Turbo.PostScenario.prototype.get_CausesValidation = function() { return this.C !== false; };
TELLAVEL.Turbo.PostScenario.prototype.get_ValidationGroups = function() { return this.G; };
TELLAVEL.Turbo.PostScenario.prototype.get_Response = function() { return this._response; };
TELLAVEL.Turbo.PostScenario.prototype.get_Url = function()
{
	return this.P || TELLAVEL.Turbo.Common.get_Form().getAttribute("action") || location.href;
};
// The values to post: the trigger, the event, its argument, the controls' values and, in "_V",
// the properties they send.
TELLAVEL.Turbo.PostScenario.prototype.GetData = function(trigger, eventName, argument)
{
	var data = {__T: trigger, __N: eventName}, state = {}, anyState = false;
	if(argument != null) data.__A = typeof(argument) == "string" ? argument : JsonWriter.Serialize(argument);
	for(var i = 0; i < this.W.length; ++i)
		anyState = new TELLAVEL.Turbo.PostControl(this.W[i]).Collect(data, state) || anyState;
	if(anyState) data._V = JsonWriter.Serialize(state);
	var form = TELLAVEL.Turbo.Common.get_Form();
	if(this.S && form != null && form.__VIEWSTATE != null) data.__VIEWSTATE = form.__VIEWSTATE.value;
	if(this.H) data.__H = location.hash.replace(/^#/, "");
	return data;
};
// Posts; gives false, so that a handler that returns it cancels the element's own action.
TELLAVEL.Turbo.PostScenario.prototype.Post = function(trigger, eventName, argument)
{
	if(TELLAVEL.Turbo.RunClientEvent(this.Pi, this, argument) === false) return false;
	if(this.get_CausesValidation() && TELLAVEL.Turbo.Validate != null && !TELLAVEL.Turbo.Validate(this.G)) return false;
	var data = this.GetData(trigger, eventName, argument);
	if(typeof(JSCookie) == "function") JSCookie();
	if(TELLAVEL.Turbo.Progress != null) TELLAVEL.Turbo.Progress(this, true);
	if(this.get_PostMode() == PostMode.Page) TELLAVEL.Turbo.Page.Submit(this, data);
	else TELLAVEL.Turbo.Ajax.Post(this, data);
	TELLAVEL.Turbo.RunClientEvent(this.Pe, this, argument);
	return false;
};
