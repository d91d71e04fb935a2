using System.Web;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo
{
	/// <summary>
	/// Responds to TurboFileUpload.axd?i=&lt;client id&gt;&amp;t=&lt;token&gt;. Once a multipart post to
	/// that URL has started (FileUploadHttpModule reads it), the progress of its upload operation is
	/// written as JSON; before that, the upload frame: a form that posts a file back to the same URL.
	/// </summary>
	public class FileUploadHandler : IHttpHandler
	{
		public bool IsReusable
		{
			get { return true; }
		}

		public void ProcessRequest(HttpContext context)
		{
			FileUploadOperation op = FileUploadOperation.Get(context, context.Request.QueryString["t"]);
			if (op != null)
			{
				context.Response.ContentType = "text/json; charset=utf-8";
				op.Progress.Serialize(new JsonWriter(context.Response.Output));
			}
			else
			{
				context.Response.ContentType = "text/html; charset=utf-8";
				context.Response.Write(string.Format(
					"<html><body><form method=\"post\" enctype=\"multipart/form-data\" action=\"{0}\"><input type=\"file\" name=\"file\" /></form></body></html>",
					HttpUtility.HtmlAttributeEncode(context.Request.RawUrl)));
			}
		}
	}
}
