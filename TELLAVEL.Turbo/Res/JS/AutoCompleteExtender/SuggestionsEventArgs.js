// The arguments of an AutoCompleteExtender's GetSuggestions event (the server's
// SuggestionsEventArgs): the text typed so far, and the suggestions for it, which the server's
// answer (or a client handler) gives.
General.Namespace("TELLAVEL.Turbo.Controls").SuggestionsEventArgs = function SuggestionsEventArgs(prefix)
{
	this._prefix = prefix;
	this._suggestions = [];
};
TELLAVEL.Turbo.Controls.SuggestionsEventArgs.prototype.get_Prefix = function() { return this._prefix; };
TELLAVEL.Turbo.Controls.SuggestionsEventArgs.prototype.get_Suggestions = function() { return this._suggestions; };
TELLAVEL.Turbo.Controls.SuggestionsEventArgs.prototype.set_Suggestions = function(value) { this._suggestions = value; };
