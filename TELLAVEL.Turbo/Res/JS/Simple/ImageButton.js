// $ImageButton: an image input; its source (R) and alternative text (A) as an image's.
function $ImageButton(element)
{
	$InputControl.call(this, element);
}
$ImageButton.Inherit($InputControl);
$ImageButton.prototype._shortNames = {C: "CssClass", En: "Enabled", D: "Data", R: "Src", A: "Alt"};
$ImageButton.prototype.get_Src = function() { return this._element.getAttribute("src"); };
$ImageButton.prototype.set_Src = function(value) { this._element.setAttribute("src", value || ""); };
$ImageButton.prototype.get_Alt = function() { return this._element.getAttribute("alt"); };
$ImageButton.prototype.set_Alt = function(value) { this._element.setAttribute("alt", value || ""); };
