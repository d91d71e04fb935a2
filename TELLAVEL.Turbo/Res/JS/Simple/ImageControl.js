// $ImageControl: an image; its source (R) and alternative text (A).
function $ImageControl(element)
{
	$SimpleControl.call(this, element);
}
$ImageControl.Inherit($SimpleControl);
$ImageControl.prototype._shortNames = {C: "CssClass", En: "Enabled", D: "Data", R: "Src", A: "Alt"};
$ImageControl.prototype.get_Src = function() { return this._element.getAttribute("src"); };
$ImageControl.prototype.set_Src = function(value) { this._element.setAttribute("src", value || ""); };
$ImageControl.prototype.get_Alt = function() { return this._element.getAttribute("alt"); };
$ImageControl.prototype.set_Alt = function(value) { this._element.setAttribute("alt", value || ""); };
