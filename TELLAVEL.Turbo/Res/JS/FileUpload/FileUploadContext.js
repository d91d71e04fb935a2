// FileUploadContext: one upload through the frame. The frame's URL
// (TurboFileUpload.axd?i=<client id>&t=<token>) names the upload; while it runs, a GET of that URL
// answers its progress, which the context asks for every half second until End.
function FileUploadContext(url, onProgress)
{
	this._url = url;
	this._token = /[?&]t=([^&]*)/.exec(url)[1];
	this._onProgress = onProgress;
	this._timer = null;
}
FileUploadContext.prototype.get_Token = function() { return this._token; };
FileUploadContext.prototype.get_IsRunning = function() { return this._timer != null; };
FileUploadContext.prototype.Begin = function()
{
	var self = this;
	this._timer = window.setInterval(function() { self.Poll(); }, 500);
	TELLAVEL.Turbo.FileUpload.Begin();
};
FileUploadContext.prototype.Poll = function()
{
	var self = this, xhr = new XMLHttpRequest();
	xhr.open("GET", this._url, true);
	xhr.onreadystatechange = function()
	{
		if(xhr.readyState != 4 || xhr.status != 200 || !self.get_IsRunning()) return;
		var progress = FileUploadProgress.Parse(xhr.responseText);
		if(progress != null) self._onProgress(progress);
	};
	xhr.send(null);
};
// Ends the upload with its last progress.
FileUploadContext.prototype.End = function(progress)
{
	window.clearInterval(this._timer);
	this._timer = null;
	if(progress != null) this._onProgress(progress);
	TELLAVEL.Turbo.FileUpload.End();
};
