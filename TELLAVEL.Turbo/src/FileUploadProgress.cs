/*
 * Progress of an upload, with overall totals and the current file, serialised to JSON under
 * one-letter keys. Byte counters are internal fields updated from inside the assembly. StartFile
 * records the current file's name, size and local start time, while the overall start time is set
 * at construction.
 */
using System;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo
{
	public class FileUploadProgress : IJsonSerializable
	{
		private DateTime _totalStartDT;
		private DateTime _fileStartDT;
		private long _totalSize;
		/// <summary>
		/// These counters are read by the public properties and written directly by assembly code,
		/// with no synchronisation here.
		/// </summary>
		internal long _totalUploaded;
		internal long _fileSize;
		internal long _fileUploaded;
		private string _fileName;

		internal FileUploadProgress(long totalSize)
		{
			_totalSize = totalSize;
			_totalStartDT = DateTime.Now;
		}

		public long TotalSize { get { return _totalSize; } }
		public long TotalUploaded { get { return _totalUploaded; } }
		public long FileSize { get { return _fileSize; } }
		public long FileUploaded { get { return _fileUploaded; } }
		public DateTime TotalStartDT { get { return _totalStartDT; } }
		public DateTime FileStartDT { get { return _fileStartDT; } }
		public string FileName { get { return _fileName; } }

		internal void StartFile(string name, long size)
		{
			// _fileUploaded is not reset here, so it keeps its previous value until written.
			_fileStartDT = DateTime.Now;
			_fileName = name;
			_fileSize = size;
		}

		/// <summary>
		/// Always true.
		/// </summary>
		public bool IsDirty { get { return true; } }

		public void Serialize(JsonWriter jw)
		{
			this.SerializeObject(jw);
		}

		/// <summary>
		/// The keys are: A total size, B total uploaded, C file size, D file uploaded, E total
		/// start, F file start and N file name. Before StartFile, F is the default DateTime and N
		/// is null.
		/// </summary>
		public void SerializeContents(JsonWriter jw)
		{
			jw.PropertyName("A");
			jw.Value(TotalSize);
			jw.PropertyName("B");
			jw.Value(TotalUploaded);
			jw.PropertyName("C");
			jw.Value(FileSize);
			jw.PropertyName("D");
			jw.Value(FileUploaded);
			jw.PropertyName("E");
			jw.Value(TotalStartDT);
			jw.PropertyName("F");
			jw.Value(FileStartDT);
			jw.PropertyName("N");
			jw.Value(FileName);
		}
	}
}
