// $FileUpload: a file chosen in the upload frame is posted there at once while its progress shows
// beside it; then the value (posted under the control's name) is the upload's token, by which the
// server finds the file. Without the frame (JavaScript not known to be on) the plain file input
// posts the file with the form.
function $FileUpload(id)
{
	$BaseComplexValueControl.call(this, id);
	this._frame = this._element.getElementsByTagName("iframe")[0] || null;
	this._context = null;
	this._progress = null;
	this._fileName = null;
}
$FileUpload.Inherit($BaseComplexValueControl);
$FileUpload.prototype.Init = function()
{
	$BaseComplexValueControl.prototype.Init.call(this);
	if(this._frame == null) return;
	var self = this;
	Events.Add(this._frame, "load", function() { self.OnFrameLoad(); });
};
// The frame shows either the form with the file input, or, once the upload has ended, its progress.
$FileUpload.prototype.OnFrameLoad = function()
{
	var self = this, frameDocument = this._frame.contentWindow.document;
	if(this._context != null && this._context.get_IsRunning())
	{
		this.set_SerializedValue(this._context.get_Token());
		this._context.End(FileUploadProgress.Parse(frameDocument.body.textContent));
		this.OnValueChanged({});
		return;
	}
	var input = frameDocument.getElementsByTagName("input")[0];
	if(input != null) Events.Add(input, "change", function() { self.Upload(input); });
};
$FileUpload.prototype.Upload = function(input)
{
	var self = this;
	this._context = new FileUploadContext(this._frame.src, function(progress) { self.ShowProgress(progress); });
	this._frame.style.display = "none";
	this._progress = this._progress || this._element.appendChild(document.createElement("span"));
	this._fileName = input.value.replace(/^.*[\\\/]/, "");
	this.ShowProgress(new FileUploadProgress().Deserialize({A: 0, B: 0, N: this._fileName}));
	this._context.Begin();
	input.form.submit();
};
// The chosen file's name: the one uploaded through the frame, else the plain input's.
$FileUpload.prototype.get_FileName = function()
{
	var input = this._element.getElementsByTagName("input")[0];
	return this._fileName || (input != null && input.type == "file" ? input.value.replace(/^.*[\\\/]/, "") : "");
};
$FileUpload.prototype.ShowProgress = function(progress)
{
	this._progress.ClearChildNodes();
	this._progress.appendChild(document.createTextNode(progress.get_FileName() + " " + progress.get_Percent() + "%"));
};
