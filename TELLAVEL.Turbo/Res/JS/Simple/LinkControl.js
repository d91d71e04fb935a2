// $LinkControl: a link; its text (Tx) is its contents and its address (H) its href.
function $LinkControl(element)
{
	$SimpleControl.call(this, element);
}
$LinkControl.Inherit($SimpleControl);
$LinkControl.prototype._shortNames = {C: "CssClass", En: "Enabled", D: "Data", Tx: "Text", H: "Href"};
$LinkControl.prototype.get_Text = function() { return this._element.innerHTML; };
$LinkControl.prototype.set_Text = function(value) { this._element.innerHTML = value == null ? "" : value; };
$LinkControl.prototype.get_Href = function() { return this._element.getAttribute("href"); };
$LinkControl.prototype.set_Href = function(value) { this._element.setAttribute("href", value || ""); };
