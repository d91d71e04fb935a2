/*
 * Pager button that moves to the next page, using the pager's Next element and the "next" CSS
 * class.
 */
using System;
using System.Web.UI;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls {
public class RepeaterPageButtonNext : BaseRepeaterPageButton {
   internal RepeaterPageButtonNext(Repeater repeater) : base(repeater) {
   }

   public override PagerElement PagerElement { get { return PagerSettings.Next; } }
   /// <summary>
   /// Clamped to the last page: on page index 4 of 5 pages it stays at 4.
   /// </summary>
   public override int Index { get { return Math.Min(Owner.NumPages - 1, Owner.ActualPageIndex + 1); } }
   public override string CssClass { get { return "next"; } }
}
}
