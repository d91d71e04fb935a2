// Posting a scenario in Page mode: the whole form is submitted, with the scenario's values that
// the form does not post itself added as hidden fields.
TELLAVEL.Turbo.Page = {
	Submit: function(scenario, data)
	{
		var form = TELLAVEL.Turbo.Common.get_Form();
		for(var name in data)
		{
			var field = form.elements[name];
			if(field != null && (field.name == name || field.length != null) && !field._turbo) continue;
			if(field == null || !field._turbo)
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
