// Sets the location's hash (the text after "#").
UrlHelper.SetHash = function(hash)
{
	location.hash = hash.replace(/^#/, "");
};
