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
		// the client leaves, or a read fails, once this many bytes have been read
		public int LeavesAt = int.MaxValue, FailsAt = int.MaxValue;
		public Worker(byte[] body, int preloaded) : base("/", Path.Combine(Path.GetTempPath(), "tellavel-tests-app"), "", "", null) { _body = body; _preloaded = _pos = preloaded; }
		public override string GetKnownRequestHeader(int index) { return index == HeaderContentLength ? _body.Length.ToString() : null; }
		public override byte[] GetPreloadedEntityBody() { var a = new byte[_preloaded]; Array.Copy(_body, a, _preloaded); return a; }
		public override bool IsClientConnected() { return _pos < LeavesAt; }
		public override int ReadEntityBody(byte[] buffer, int size)
		{
			if (_pos >= FailsAt)
				throw new IOException("The read failed.");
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
		var context = Process(new Worker(body, 50));

		Assert.Equal("hi", context.Request.Form["note"]);
		var file = Assert.Single(context.get_Files());
		Assert.Equal("fu", file.ControlUniqueID);
		Assert.Equal("a.txt", file.Name);
		Assert.Equal(content, File.ReadAllText(file.TempFileName));
		File.Delete(file.TempFileName);
	}

	static HttpContext Process(Worker wr)
	{
		var context = new HttpContext(wr);
		var op = (FileUploadOperation)Activator.CreateInstance(typeof(FileUploadOperation), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { context, wr }, null);
		typeof(FileUploadOperation).GetMethod("Process", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(op, null);
		return context;
	}

	static byte[] Body(string note, string content) => Encoding.UTF8.GetBytes("--BB\r\nContent-Disposition: form-data; name=\"note\"\r\n\r\n" + note + "\r\n--BB\r\n"
		+ "Content-Disposition: form-data; name=\"fu\"; filename=\"a.txt\"\r\n\r\n" + content + "\r\n--BB--\r\n");

	[Fact]
	public void Operation_KeepsAFieldsCharactersWholeAcrossItsChunks()
	{
		// the 512th "é" has one byte in the field's first 1024 bytes and one in the next
		var note = "a" + new string('é', 600);
		Assert.Equal(note, Process(new Worker(Body(note, "x"), 50)).Request.Form["note"]);
	}

	[Fact]
	public void Operation_RegistersNoFileWhenTheClientLeavesDuringIt()
	{
		Assert.Empty(Process(new Worker(Body("hi", new string('x', 3000)), 50) { LeavesAt = 1500 }).get_Files());
	}

	[Fact]
	public void Operation_PassesOnAReadError()
	{
		var e = Assert.Throws<TargetInvocationException>(() => Process(new Worker(Body("hi", new string('x', 3000)), 50) { FailsAt = 1500 }));
		Assert.IsType<IOException>(e.InnerException);
	}
}
