/*
 * Base exception for syntax errors that can carry the file name, the file's contents and a
 * position. The message-only constructor leaves these as null and zero.
 */
using System;

namespace TELLAVEL.Turbo {
	public abstract class BaseSyntaxException : Exception {
		public BaseSyntaxException(string message) : base(message) { }
		public BaseSyntaxException(string fileName, string fileContents, int position, string message) : base(message) {
			FileName = fileName;
			FileContents = fileContents;
			Position = position;
		}

		public string FileName { get; private set; }
		public string FileContents { get; private set; }
		public int Position { get; private set; }
	}

}
