// Posting a scenario by Ajax, and applying the answer to the page.
TELLAVEL.Turbo.Ajax = {
	Post: function(scenario, data)
	{
		var verb = scenario.get_HttpVerb() == HttpVerb.Get ? "GET" : "POST";
		Ajax.Send(verb, scenario.get_Url(), data, TELLAVEL.Turbo.Ajax.OnResponse.Bind(null, scenario));
	},
	OnResponse: function(scenario, text, status)
	{
		if(TELLAVEL.Turbo.Progress != null) TELLAVEL.Turbo.Progress(scenario, false);
		if(status != 200)
		{
			TELLAVEL.Turbo.Ajax.OnError(scenario, text, status);
			return;
		}
		if(text.indexOf("#####302") == 0)
		{
			location.href = text.substring(8);
			return;
		}
		var response;
		try
		{
			response = AjaxResponse.Parse(text);
		}
		catch(ex)
		{
			TELLAVEL.Turbo.Ajax.OnError(scenario, text, status);
			return;
		}
		scenario._response = response;
		TELLAVEL.Turbo.RunClientEvent(scenario.R, scenario, response);
		TELLAVEL.Turbo.Ajax.Apply(response);
		TELLAVEL.Turbo.RunClientEvent(scenario.D, scenario, response);
	},
	OnError: function(scenario, text, status)
	{
		var error = {Status: status, Text: text};
		if(TELLAVEL.Turbo.RunClientEvent(scenario.O, scenario, error) === undefined && TELLAVEL.Turbo._debugMode && window.console)
			console.error("Turbo post failed (" + status + ")");
	},
	Apply: function(response)
	{
		var form = TELLAVEL.Turbo.Common.get_Form(), i;
		if(!response.get_IsValid())
		{
			if(TELLAVEL.Turbo.ResponseValidator != null) TELLAVEL.Turbo.ResponseValidator.Apply(response.V);
			return;
		}
		if(response.E != null && form != null && form.__VIEWSTATE != null) form.__VIEWSTATE.value = response.E;
		if(response.H != null) location.hash = response.H;
		for(i = 0; i < response.O.length; ++i)
			if(TELLAVEL.Turbo.ResponseControl != null) TELLAVEL.Turbo.ResponseControl.Apply(response.O[i]);
		for(i = 0; i < response.U.length; ++i)
			TELLAVEL.Turbo.Ajax.UpdatePanel(response.U[i]);
		for(i = 0; i < response.S.length; ++i)
			TELLAVEL.Turbo.Common.PostScenarios[response.S[i].I] = response.S[i];
		for(i = 0; i < response.R.length; ++i)
			TELLAVEL.Turbo.RunScript(response.R[i]);
	},
	// Puts the panel's new contents in place and runs the scripts among them in their order.
	UpdatePanel: function(panel)
	{
		var element = $(panel.I);
		if(element == null) return;
		element.innerHTML = panel.H;
		var scripts = element.getElementsByTagName("script");
		for(var i = 0; i < scripts.length; ++i)
			TELLAVEL.Turbo.RunScript(scripts[i].text);
	}
};
