using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.Hosting;
using TELLAVEL.Turbo;
using Xunit;

public class FileUploadTests
{
	// a body of which the host preloads only the start and hands out the rest in small reads
	class Worker : SimpleWorkerRequest
	{
		readonly byte[] _body; readonly int _preloaded; int _pos;
		public Worker(byte[] body, int preloaded) : base("", "", null) { _body = body; _preloaded = _pos = preloaded; }
		public override string GetKnownRequestHeader(int index) { return index == HeaderContentLength ? _body.Length.ToString() : null; }
		public override byte[] GetPreloadedEntityBody() { var a = new byte[_preloaded]; Array.Copy(_body, a, _preloaded); return a; }
		public override int ReadEntityBody(byte[] buffer, int size)
		{
			int n = Math.Min(Math.Min(size, 100), _body.Length - _pos);
			Array.Copy(_body, _pos, buffer, 0, n);
			_pos += n;
			return n;
		}
	}

	[Fact]
	public void Operation_ReadsFieldsAndFileAcrossReads()
	{
		// the file ends with the start of a boundary that is not one, across several reads
		var content = new string('x', 3000) + "\r\n--B";
		var body = Encoding.UTF8.GetBytes("--BB\r\nContent-Disposition: form-data; name=\"note\"\r\n\r\nhi\r\n--BB\r\n"
			+ "Content-Disposition: form-data; name=\"fu\"; filename=\"a.txt\"\r\nContent-Type: text/plain\r\n\r\n" + content + "\r\n--BB--\r\n");
		WebUtilsTests.EnsureHosted();
		var wr = new Worker(body, 50);
		var context = new HttpContext(wr);
		var op = (FileUploadOperation)Activator.CreateInstance(typeof(FileUploadOperation), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { context, wr }, null);
		typeof(FileUploadOperation).GetMethod("Process", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(op, null);

		Assert.Equal("hi", context.Request.Form["note"]);
		var file = Assert.Single(context.get_Files());
		Assert.Equal("fu", file.ControlUniqueID);
		Assert.Equal("a.txt", file.Name);
		Assert.Equal(content, File.ReadAllText(file.TempFileName));
		File.Delete(file.TempFileName);
	}
}
