// Posting a scenario in Page mode: the whole form is submitted, with the scenario's values that
// the form does not post itself added as hidden fields; a hidden field it posts (the page's state
// field "_V") takes the scenario's value.
TELLAVEL.Turbo.Page = {
	Submit: function(scenario, data)
	{
		var form = TELLAVEL.Turbo.Common.get_Form();
		for(var name in data)
		{
			var field = form.elements[name];
			if(field != null && (field.name == name || field.length != null) && !field._turbo && field.type != "hidden") continue;
			if(field == null || !(field._turbo || field.name == name))
			{
				field = document.createElement("input");
				field.type = "hidden";
				field.name = name;
				field._turbo = true;
				form.appendChild(field);
			}
			field.value = data[name];
		}
		form.method = scenario.get_HttpVerb() == HttpVerb.Get ? "get" : "post";
		if(scenario.P) form.action = scenario.P;
		form.submit();
	}
};
