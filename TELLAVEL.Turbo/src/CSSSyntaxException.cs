namespace TELLAVEL.Turbo
{
	/// <summary>
	/// Represents syntax erros in CSS script.
	/// </summary>
	public class CSSSyntaxException : BaseSyntaxException
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public CSSSyntaxException(string message) : base(message)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public CSSSyntaxException(string fileName, string fileContents, int position, string message)
			: base(fileName, fileContents, position, message)
		{
		}
	}
}
