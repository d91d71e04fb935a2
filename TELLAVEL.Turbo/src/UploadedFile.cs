using System;

namespace TELLAVEL.Turbo
{
	/// <summary>
	/// A file received by FileUploadOperation. Its content is in a temporary file.
	/// </summary>
	public class UploadedFile
	{
		internal UploadedFile(string controlUniqueID, string name, string tempFileName, long size, TimeSpan duration)
		{
			ControlUniqueID = controlUniqueID;
			Name = name;
			TempFileName = tempFileName;
			Size = size;
			Duration = duration;
		}

		/// <summary>
		/// The name of the posted field: for a plain post of the page, the UniqueID of the FileUpload.
		/// </summary>
		public string ControlUniqueID { get; private set; }

		/// <summary>
		/// The file name the client sent.
		/// </summary>
		public string Name { get; private set; }

		public string TempFileName { get; private set; }

		public long Size { get; private set; }

		public TimeSpan Duration { get; private set; }
	}
}
