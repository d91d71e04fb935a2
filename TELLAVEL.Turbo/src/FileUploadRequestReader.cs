/*
 * Reads text lines from an upload request stream. Each pass peeks up to 1024 bytes, decodes them,
 * and consumes only the bytes up to the first line break. The break itself is then skipped as \n,
 * \r or \r\n.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;

namespace TELLAVEL.Turbo
{
	internal class FileUploadRequestReader : TextReader
	{
		internal FileUploadRequestReader(FileUploadRequestStream stream, Encoding encoding)
		{
			_stream = stream;
			_encoding = encoding;
		}

		public override string ReadLine()
		{
			var sb = new StringBuilder();

			string s = null; 
			string r = null;
			int i = -1;
			do
			{
				// Peek leaves the stream where it is, and `Skip` later consumes just the part
				// used.
				int len = _stream.Peek(_data, 0, _data.Length);
				// At end of stream the loop stops and returns what was gathered, or "" if nothing
				// was.
				if (len == 0)
				{
					break;
				}

				s = _encoding.GetString(_data, 0, len);
				// The first carriage return or line feed in the chunk ends the line.
				i = s.IndexOfAny(new[] { '\r', '\n' });


				if (i != -1)
				{
					r = s.Substring(0, i);					
				}
				else
				{
					r = s;
				}

				sb.Append(r);

				_stream.Skip(_encoding.GetByteCount(r));
			}
			while (i == -1);

			if (i != -1)
			{
				if (s[r.Length] == '\n')
				{
					_stream.Skip(_encoding.GetByteCount("\n"));
				}
				else if (s[r.Length] == '\r')
				{
					// either \r or \r\n
					if (s.Length == r.Length + 1 || s[r.Length + 1] != '\n')
					{
						_stream.Skip(_encoding.GetByteCount("\r"));
					}
					else
					{
						_stream.Skip(_encoding.GetByteCount("\r\n"));
					}
				}
			}

			return sb.ToString();
		}

		FileUploadRequestStream _stream; 
		Encoding _encoding;
		private byte[] _data = new byte[1024];
	}
}
