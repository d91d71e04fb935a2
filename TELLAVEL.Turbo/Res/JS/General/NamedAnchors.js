// For the browsers whose history misses moves within a page: a link to a named anchor ("#name")
// scrolls to the anchor by script and leaves a history entry in the hidden frame "__NA".
var NamedAnchors = {
	EnsureLink: function(a)
	{
		var href = a.getAttribute("href");
		if(String.IsNullOrEmpty(href) || href.charAt(0) != "#" || href.length < 2) return;
		Events.Add(a, "click", function(e)
		{
			NamedAnchors.Go(href.substring(1));
			Events.Cancel(e);
		});
	},
	Go: function(name)
	{
		var target = $(name) || Elements.GetByName(name)[0];
		if(target != null) target.scrollIntoView();
		var frame = document.getElementById("__NA"); // not $(), as "_V" in TurboCommon
		if(frame != null) frame.src = "javascript:'<html><body>" + name + "</body></html>'";
	}
};
