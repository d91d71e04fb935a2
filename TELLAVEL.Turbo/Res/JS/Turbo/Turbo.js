// Raising server events through post scenarios, and running the scripts the server gives.
// A client event of a scenario is a script: an expression run as it is, or a function (its name, or
// the function written out), which is called with the scenario and the event's argument.
TELLAVEL.Turbo.GetScenario = function(id)
{
	var scenarios = TELLAVEL.Turbo.Common.PostScenarios, s = scenarios[id];
	if(s != null && !(s instanceof TELLAVEL.Turbo.PostScenario))
		s = scenarios[id] = new TELLAVEL.Turbo.PostScenario(s);
	return s || null;
};
// The id the server finds a control by: its name (the server's UniqueID), else its id.
TELLAVEL.Turbo.GetTriggerId = function(element)
{
	return element.getAttribute("name") || element.id;
};
// Posts the event of the element (or of the control with that id) through the scenario.
TELLAVEL.Turbo.RaiseEvent = function(sender, eventName, argument, scenarioId)
{
	var scenario = TELLAVEL.Turbo.GetScenario(scenarioId);
	if(scenario == null) Throw("The post scenario '" + scenarioId + "' is not on the page.");
	var trigger = typeof(sender) == "string" ? sender : TELLAVEL.Turbo.GetTriggerId(sender);
	return scenario.Post(trigger, eventName, argument);
};
// Raises a PageEvent (the variable the server wrote for it holds its id) through the scenario.
TELLAVEL.Turbo.RaisePageEvent = function(pageEventId, argument, scenarioId)
{
	return TELLAVEL.Turbo.RaiseEvent(TELLAVEL.Turbo.PageId, pageEventId, argument, scenarioId || "_psEmpty");
};
// The id the page itself answers to as the trigger of a post.
TELLAVEL.Turbo.PageId = "__Page";
TELLAVEL.Turbo.RunScript = function(script)
{
	return window.eval(script);
};
TELLAVEL.Turbo.RunClientEvent = function(script, scenario, argument)
{
	if(String(script || "").Replace(" ", "") == "") return undefined;
	// A function written out ("function(s, a) {...}") is an expression only in parentheses.
	var result = TELLAVEL.Turbo.RunScript(typeof(script) == "string" && /^\s*function\b/.test(script) ? "(" + script + ")" : script);
	return typeof(result) == "function" ? result.call(scenario, scenario, argument) : result;
};
