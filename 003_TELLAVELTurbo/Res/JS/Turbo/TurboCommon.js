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
	// The state the server wrote for the control with that client id, or null; handed out once, so
	// that a control an update panel makes again does not take the first page's state.
	GetState: function(clientId)
	{
		if(this._states == null)
		{
			var field = $("_V");
			this._states = field == null || field.value == "" ? {} : window.eval("(" + field.value + ")");
		}
		var state = this._states[clientId] || null;
		delete this._states[clientId];
		return state;
	}
};
