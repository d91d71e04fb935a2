using System;
using System.Web;

namespace TELLAVEL.Turbo
{
	/// <summary>
	/// The request body as FileUploadOperation reads it: bytes can be peeked at before they are
	/// skipped, and Position counts the bytes skipped so far.
	/// </summary>
	internal class FileUploadRequestStream : IDisposable
	{
		internal FileUploadRequestStream(HttpWorkerRequest wr)
		{
			_wr = wr;
			_length = long.Parse(wr.GetKnownRequestHeader(HttpWorkerRequest.HeaderContentLength));
			// The preloaded part of the body can be had only once, and may be all of it or only its start.
			_buffer = wr.GetPreloadedEntityBody() ?? new byte[0];
			_count = _buffer.Length;
			_received = _buffer.Length;
		}

		public long Length { get { return _length; } }

		public long Position { get { return _position; } }

		/// <summary>
		/// Copies up to count bytes from the current position without moving past them; fewer only
		/// at the end of the body.
		/// </summary>
		public int Peek(byte[] buffer, int offset, int count)
		{
			Fill(count);
			int n = Math.Min(count, _count);
			Buffer.BlockCopy(_buffer, _start, buffer, offset, n);
			return n;
		}

		public void Skip(int count)
		{
			Fill(count);
			count = Math.Min(count, _count);
			_start += count;
			_count -= count;
			_position += count;
		}

		private void Fill(int count)
		{
			if (_start + count > _buffer.Length)
			{
				byte[] buffer = new byte[Math.Max(_buffer.Length, count)];
				Buffer.BlockCopy(_buffer, _start, buffer, 0, _count);
				_buffer = buffer;
				_start = 0;
			}
			while (_count < count && _received < _length)
			{
				// ReadEntityBody waits until it has as many bytes as asked for, so never ask for
				// more than the body still holds.
				int n = _wr.ReadEntityBody(_buffer, _start + _count, (int)Math.Min(_buffer.Length - _start - _count, _length - _received));
				if (n <= 0)
				{
					break;
				}
				_count += n;
				_received += n;
			}
		}

		public void Dispose()
		{
			// The operation, and this stream with it, stays in application state until its file is claimed.
			_buffer = null;
		}

		private HttpWorkerRequest _wr;
		private long _length;
		private long _position;
		private long _received;
		private byte[] _buffer;
		private int _start;
		private int _count;
	}
}
