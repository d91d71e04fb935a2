// A pager button's look as the server writes it (PagerElement over StyledLabelElement): V visible,
// T text, I image, L its alt text, R TextImageRelation, H the href (the JSEnabled one); the
// button's default text when T is left out. "##PageIndex##" stands for the page's number.
function PagerElement(text)
{
	this.T = text;
}
PagerElement.prototype.V = true;
PagerElement.prototype.I = "";
PagerElement.prototype.L = "";
PagerElement.prototype.R = 1;
PagerElement.prototype.H = null;
PagerElement.prototype.Deserialize = function(value)
{
	for(var name in value) this[name] = value[name];
	return this;
};
// The contents of the button of the page with that index.
PagerElement.prototype.Render = function(index)
{
	var n = String(index + 1), text = (this.T || "").Replace("##PageIndex##", n), image = "", br;
	if(this.I != "") image = "<img src=\"" + this.I.Replace("##PageIndex##", n) + "\" alt=\"" + this.L.Replace("##PageIndex##", n) + "\" />";
	br = image != "" && text != "" ? "<br/>" : "";
	switch(this.R)
	{
		case 1: return image + text;
		case 2: return text + image;
		case 3: return image + br + text;
		case 4: return text + br + image;
	}
	return "";
};
