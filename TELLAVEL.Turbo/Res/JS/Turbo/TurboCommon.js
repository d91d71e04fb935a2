// TELLAVEL.Turbo.Common: what the page script sets (the post scenarios, the validators that the
// server checks) and Init(form, application root); the initial state of the controls, which the
// server writes as JSON into the hidden field "_V".
if(typeof(TELLAVEL) == "undefined") var TELLAVEL = {};
TELLAVEL.Turbo = TELLAVEL.Turbo || {};
TELLAVEL.Turbo._debugMode = false;
TELLAVEL.Turbo.Common = {
	PostScenarios: {},
	Validators: [],
	Cookies: {},
	_formId: null,
	_appRoot: "/",
	_states: null,
	Init: function(formId, appRoot)
	{
		this._formId = formId;
		this._appRoot = appRoot;
	},
	InitCookies: function(cookies)
	{
		for(var name in cookies) this.Cookies[name] = cookies[name];
	},
	get_Form: function()
	{
		return document.forms[this._formId] || $(this._formId) || document.forms[0];
	},
	get_AppRoot: function()
	{
		return this._appRoot;
	},
	// The states the server wrote into "_V", read when first asked for.
	_GetStates: function()
	{
		if(this._states == null)
		{
			// Not through $(): a literal there is a style name, which optimizeStyles renames in combined scripts.
			var field = document.getElementById("_V");
			this._states = field == null || field.value == "" ? {} : window.eval("(" + field.value + ")");
		}
		return this._states;
	},
	// The state the server wrote for the control with that client id, or null; handed out once, so
	// that a control an update panel makes again does not take the first page's state.
	GetState: function(clientId)
	{
		var states = this._GetStates(), state = states[clientId] || null;
		delete states[clientId];
		return state;
	},
	// Gives the control with that client id a state to take when it starts (a control made from a
	// template, say).
	SetState: function(clientId, state)
	{
		this._GetStates()[clientId] = state;
	}
};
