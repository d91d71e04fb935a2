// $Captcha: the image (<id>_I), its "New code" link (<id>_R) and the key typed (<id>_K), which
// the posts carry; the server answers whether it was the key of an image it drew.
function $Captcha(id)
{
	$BaseComplexValueControl.call(this, id);
}
$Captcha.Inherit($BaseComplexValueControl);
$Captcha.prototype.Init = function()
{
	$BaseComplexValueControl.prototype.Init.call(this);
	var self = this;
	Events.Add($(this._id + "_R"), "click", function(e)
	{
		self.NewCode();
		return Events.Cancel(e);
	});
};
$Captcha.prototype.get_SerializedValue = function() { return $(this._id + "_K").value; };
// Draws a new image (the handler makes its key) and empties the key typed.
$Captcha.prototype.NewCode = function()
{
	var image = $(this._id + "_I");
	image.src = image.getAttribute("src").replace(/&r=\d*$/, "") + "&r=" + new Date().getTime();
	$(this._id + "_K").value = "";
};
