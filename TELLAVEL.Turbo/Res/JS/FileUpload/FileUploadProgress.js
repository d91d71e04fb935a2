// FileUploadProgress: an upload's progress as TurboFileUpload.axd writes it: A total size, B total
// uploaded, C file size, D file uploaded, E and F the start times (all, file), N the file name.
function FileUploadProgress()
{
}
FileUploadProgress.Inherit(BaseJsonDeserializable);
FileUploadProgress.prototype.DeserializeContent = function(name, value)
{
	this[name] = value;
};
FileUploadProgress.prototype.get_TotalSize = function() { return this.A; };
FileUploadProgress.prototype.get_TotalUploaded = function() { return this.B; };
FileUploadProgress.prototype.get_FileSize = function() { return this.C; };
FileUploadProgress.prototype.get_FileUploaded = function() { return this.D; };
FileUploadProgress.prototype.get_TotalStartDT = function() { return this.E; };
FileUploadProgress.prototype.get_FileStartDT = function() { return this.F; };
FileUploadProgress.prototype.get_FileName = function() { return this.N; };
// The share of the whole post uploaded, in percent.
FileUploadProgress.prototype.get_Percent = function()
{
	return this.A > 0 ? Math.floor(100 * this.B / this.A) : 0;
};
// The handler's answer read (a script object literal: its dates are "new Date(...)"), or null
// when it is not one (the upload frame, before the upload has begun).
FileUploadProgress.Parse = function(text)
{
	text = String(text).replace(/^\s+/, "");
	return text.charAt(0) == "{" ? new FileUploadProgress().Deserialize(window.eval("(" + text + ")")) : null;
};
