namespace TELLAVEL.Turbo.Design
{
	/// <summary>
	/// Implements an URL editor.
	/// </summary>
	public class StylesheetUrlEditor : BaseUrlEditor
	{
		/// <summary>
		/// Gets the caption.
		/// </summary>
		protected override string Caption
		{get {return "Select stylesheet";}}

		/// <summary>
		/// Gets the filter.
		/// </summary>
		protected override string Filter
		{get {return "Cascading Style Sheets (*.css)|*.css|All files (*.*)|*.*|";}}
	}
}
