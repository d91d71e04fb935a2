namespace TELLAVEL.Turbo.Design
{
	/// <summary>
	/// Implements an URL editor.
	/// </summary>
	public class ScriptUrlEditor : BaseUrlEditor
	{
		/// <summary>
		/// Gets the caption.
		/// </summary>
		protected override string Caption
		{get {return "Select script";}}

		/// <summary>
		/// Gets the filter.
		/// </summary>
		protected override string Filter
		{get {return "JavaScript files (*.js)|*.js|All files (*.*)|*.*|";}}
	}
}
