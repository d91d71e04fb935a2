using System;

namespace TELLAVEL.Turbo.Controls
{
	/// <summary>
	/// Implements a "previous" page button.
	/// </summary>
	public class RepeaterPageButtonPrevious : BaseRepeaterPageButton
	{
		/// <summary>
		/// Only the owning repeater creates these buttons, which is why the constructor is
		/// internal.
		/// </summary>
		internal RepeaterPageButtonPrevious(Repeater repeater)
			: base(repeater)
		{
		}

		/// <summary>
		/// Returns the <see cref="PagerElement"/> from the owner pager.
		/// </summary>
		public override PagerElement PagerElement
		{get {return this.PagerSettings.Previous;}}

		/// <summary>
		/// Gets the possible index.
		/// </summary>
		public override int Index
		{get {return Math.Max(0, this.Owner.ActualPageIndex - 1);}}

		/// <summary>
		/// Returns additional css class.
		/// </summary>
		public override string CssClass
		{get {return "previous";}}
	}
}
