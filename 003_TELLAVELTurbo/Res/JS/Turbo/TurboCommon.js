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
	// The state the server wrote for the control with that client id, or null.
	GetState: function(clientId)
	{
		if(this._states == null)
		{
			var field = $("_V");
			this._states = field == null || field.value == "" ? {} : window.eval("(" + field.value + ")");
		}
		return this._states[clientId] || null;
	}
};
