// The object that holds the URL helpers.
var UrlHelper = {};
