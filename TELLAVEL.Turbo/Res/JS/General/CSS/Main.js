// The object that holds the style helpers.
var CSS = {};
