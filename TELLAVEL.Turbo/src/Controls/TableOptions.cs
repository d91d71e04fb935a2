using System.ComponentModel;

namespace TELLAVEL.Turbo.Controls
{
	/// <summary>
	/// Implements Cell/Table Options.
	/// </summary>
	public class TableOptions : StyledElement
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public TableOptions()
		{
			// These values must match the DefaultValue attributes below (1, 2, ""), or the
			// designer will mark values as changed when they are not.
			CellPadding = 1;
			CellSpacing = 2;
			Align = "";
		}

		/// <summary>
		/// Gets/Sets the cellspacing to use with pager.
		/// </summary>
		[DefaultValue(2)]
		public int CellSpacing
		{get; set;}

		/// <summary>
		/// Gets/Sets the cellpadding to use with pager.
		/// </summary>
		[DefaultValue(1)]
		public int CellPadding
		{get; set;}

		/// <summary>
		/// Gets/Sets the align to use with pager.
		/// </summary>
		[DefaultValue("")]
		public string Align
		{get; set;}
	}
}
