/*
 * Parses a multipart/form-data request body from the worker request as it streams in. File parts
 * are written to temporary files and plain fields are collected into a form collection. The
 * operation attaches itself to the context, and when the query string has a token t, it also
 * registers in application state so other requests can find it through Get and poll Progress.
 * Process loops over the parts: it reads the boundary and part headers, then sends the part body
 * to Process_Upload or Process_FormField, both of which copy bytes through Process_Content up to
 * the next boundary. An empty header set ends the loop, after which the collected fields are
 * written into the request's non-public form field by reflection.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using System.Web;
using TELLAVEL.DotNetUtils;
using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo
{
	public class FileUploadOperation
	{
		internal const string ApplicationKeyPrefix = "TELLAVEL.Turbo.FileUpload";

		public static FileUploadOperation Get(HttpContext context, string token)
		{
			return context.Application[ApplicationKeyPrefix + token] as FileUploadOperation;
		}

		internal static void Remove(HttpContext context, FileUploadOperation oper)
		{
			context.Application.Remove(ApplicationKeyPrefix + oper._token);
		}



		private HttpContext _context;
		private HttpWorkerRequest _wr;
		private FileUploadRequestStream _stream;

		private List<Header> _headers = new List<Header>();

		private NameValueCollection _nvcForm = (NameValueCollection)_ctorHttpValueCollection.Invoke(null);
		/// <summary>
		/// Reflection handles: the form collection type, found by one name with a fallback, and its
		/// parameterless constructor used for _nvcForm, plus HttpRequest's non-public form field,
		/// looked up under either of two names.
		/// </summary>
		private static readonly Type _tHttpValueCollection = Type.GetType("System.Web.HttpValueCollection, System.Web, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a") ?? typeof(HttpRequest).Assembly.GetType("System.Web.WebROCollection");
		private static readonly System.Reflection.ConstructorInfo _ctorHttpValueCollection = _tHttpValueCollection.GetConstructor(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance, null, System.Reflection.CallingConventions.Any, new Type[] { }, null);
		private static readonly System.Reflection.FieldInfo _formField = typeof(HttpRequest).GetField("_form", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance) ?? typeof(HttpRequest).GetField("form", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);

		private List<UploadedFile> _files = new List<UploadedFile>();

		private string _token;

		private FileUploadRequestReader _reader;

		private string _boundary;
		private byte[] _boundaryBytes;

		private FileUploadProgress _progress;

		public UploadedFile[] Files
		{
			get
			{
				return _files.ToArray();
			}
		}

		public string Token
		{
			get
			{
				return _token;
			}
		}

		/// <summary>
		/// Refreshes the total from the stream position under a lock on the progress object; this
		/// needs Process to have created _stream and _progress.
		/// </summary>
		public FileUploadProgress Progress
		{
			get
			{
				lock (_progress)
				{
					_progress._totalUploaded = _stream.Position;
				}

				return _progress;
			}
		}
		

		internal FileUploadOperation(HttpContext context, HttpWorkerRequest wr)
		{
			_context = context;
			_wr = wr;
			// Without a token the operation is attached only to the context, and Get cannot find
			// it.
			_token = context.Request.QueryString["t"];
			
			_context.SetOperation(this);
			if (!string.IsNullOrEmpty(_token))
			{
				_context.Application[ApplicationKeyPrefix + _token] = this;
			}
		}

		internal void Process()
		{
			try
			{
				using (_stream = new FileUploadRequestStream(_wr))
				{
					_progress = new FileUploadProgress(_stream.Length);

					using (_reader = new FileUploadRequestReader(_stream, _context.Request.ContentEncoding))
					{
						while (true)
						{
							this.Process_BoundaryAndHeaders();

							// No headers means the closing boundary or the end of the data has
							// been reached.
							if (_headers.Count == 0)
							{
								break;
							}

							// Only the first header is checked for a filename parameter, so
							// Content-Disposition is expected to come first.
							if (_headers[0].Additional.ContainsKey("filename"))
							{
								this.Process_Upload();
							}
							else
							{
								this.Process_FormField();
							}
						}
					}
				}

				//now add the normal form fields to the request object so they can be worked with in application code
				//normal behavior for .NET

				_formField.SetValue(_context.Request, _nvcForm);
			}
			catch (RequestCancelException)
			{ }
		}

		private void Process_BoundaryAndHeaders()
		{
			_headers.Clear();


			// The first call reads the opening boundary line and keeps it as bytes with a leading
			// CRLF, which is the form it takes after each part's data.
			if (string.IsNullOrEmpty(_boundary))
			{
				_boundary = _reader.ReadLine();
				_boundaryBytes = _context.Request.ContentEncoding.GetBytes("\r\n" + _boundary);
			}
			else
			{
				// Later calls first consume the CRLF left before the boundary, then read the
				// boundary line itself. A closing boundary, which ends in --, does not match, so
				// the method returns with no headers and Process stops.
				string l = _reader.ReadLine();
				l = _reader.ReadLine();

				if (!string.Equals(_boundary, l))
				{
					return;
				}
			}


			string s;
			// Headers run until the first empty line, which separates them from the part body.
			while (!string.IsNullOrEmpty(s = _reader.ReadLine()))
			{
				_headers.Add(Header.FromString(s));
			}
		}

		/// <summary>
		/// Copies body bytes in chunks of 1024. Each chunk is peeked, cut where a boundary starts,
		/// passed to action, and then only that many bytes are skipped, which leaves the boundary
		/// in the stream for the next header read. A client disconnect throws
		/// RequestCancelException, which Process swallows.
		/// </summary>
		private void Process_Content(Action<byte[], int> action)
		{
			byte[] bytes = new byte[1024];

			while (_stream.Position < _stream.Length)
			{
				if (!_wr.IsClientConnected())
				{
					throw new RequestCancelException();
				}

				int numBytesRead = _stream.Peek(bytes, 0, bytes.Length);


				int numBytesToRead = numBytesRead;

				int boundaryCheck = Process_Content_CheckBoundary(bytes, numBytesRead);
				if(boundaryCheck != -1)
				{
					numBytesToRead = boundaryCheck;
				}

				if (action != null)
				{
					action(bytes, numBytesToRead);
				}

				_stream.Skip(numBytesToRead);

				if (boundaryCheck != -1)
				{
					break;
				}
			}
		}

		/// <summary>
		/// Returns the offset in the chunk where _boundaryBytes starts, or -1. A match near the end
		/// may be cut off; in that case the missing bytes are peeked and compared. Example: with
		/// 1024 bytes read and a 40-byte boundary found at 1000, m is 24 bytes already in the
		/// chunk, and n is 16 more bytes checked in a 1040-byte peek.
		/// </summary>
		private int Process_Content_CheckBoundary(byte[] data, int numBytesRead)
		{
			int idx = TELLAVEL.DotNetUtils._IEnumerable_T_Extensions.IndexOfPartial(data, 0, numBytesRead, _boundaryBytes);
			if (idx != -1)
			{
				bool matches = true;

				if (idx > numBytesRead - _boundaryBytes.Length)
				{
					int m = numBytesRead - idx;
					int n = _boundaryBytes.Length - m;

					byte[] moreBytes = new byte[numBytesRead + n];
					_stream.Peek(moreBytes, 0, moreBytes.Length);


					for (int i = 0; i < n; i++)
					{
						if (moreBytes[numBytesRead + i] != _boundaryBytes[i + m])
						{
							matches = false;
							break;
						}
					}
				}

				if(matches)
				{
					return idx;
				}
			}
			return -1;
		}

		private void Process_Upload()
		{
			long allBytesCount = 0;

			if (!string.IsNullOrEmpty(_token))
			{
				// With a token, the size is estimated as everything left in the request minus
				// CRLF, the boundary and "--"; without a token it is -1.
				allBytesCount = 
				    _stream.Length
					- _stream.Position
					- _context.Request.ContentEncoding.GetByteCount("\r\n")
					- _boundaryBytes.Length
					- _context.Request.ContentEncoding.GetByteCount("--");
			}
			else
			{
				allBytesCount = -1;
			}

			// Fallback names used when no Content-Disposition header is present.
			string fileName = "file";
			string fieldName = "fileUpload";
			
			foreach (Header header in _headers)
			{
				if (header.Name.Equals("Content-Disposition"))
				{
					fileName = header.Additional["filename"];
					fieldName = header.Additional["name"];

					break;
				}
			}

			_progress.StartFile(fileName, allBytesCount);
			{
				// The temporary file is deleted if copying fails; otherwise its path is handed to
				// the UploadedFile.
				string tempFile = Path.GetTempFileName();
				try
				{
					Action<byte[], int> action = null;

					using (FileStream fs = new FileStream(tempFile, FileMode.Append, FileAccess.Write, FileShare.None))
					{
						if (action == null)
						{
							action = delegate(byte[] data, int numBytes)
							{
								fs.Write(data, 0, numBytes);
								// The count grows per chunk, so Progress shows the file as it
								// arrives.
								_progress._fileUploaded += numBytes;
							};
						}

						this.Process_Content(action);
					}
				}
				catch
				{
					File.Delete(tempFile);
					throw;
				}
				{
					// Duration is measured from the progress object's FileStartDT.
					TimeSpan duration = DateTime.Now.Subtract(_progress.FileStartDT);

					UploadedFile file = new UploadedFile(fieldName, fileName, tempFile, _progress._fileUploaded, duration);
					_files.Add(file);

					// The file is recorded both in this operation's list and on the context.
					_context.AddFile(file);
				}
			}
		}

		private void Process_FormField()
		{
			MemoryStream msValue = new MemoryStream();
			
			// Field data goes through the same boundary-aware copy used for files and is gathered
			// in memory.
			this.Process_Content(
			    delegate(byte[] data, int numBytes)
			    {
			        msValue.Write(data, 0, numBytes);
			    }
			);

			// Decoded once, so a character whose bytes span two chunks stays whole.
			_nvcForm.Add(_headers[0].Additional["name"], _context.Request.ContentEncoding.GetString(msValue.ToArray()));
		}
	}
}
