// The object that holds the event helpers.
var Events = {};
