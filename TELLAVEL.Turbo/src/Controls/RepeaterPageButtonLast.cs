/*
 * Pager button for the last page. It uses the Last pager element and the "last" CSS class. It
 * targets page index NumPages - 1 of its repeater, so 5 pages give index 4 and 0 pages give -1.
 */
using System;

namespace TELLAVEL.Turbo.Controls
{
    public class RepeaterPageButtonLast : BaseRepeaterPageButton
    {
        #region Construction and initialization

        internal RepeaterPageButtonLast(Repeater repeater) : base(repeater)
        {
        }

        #endregion

        #region Overriden properties

        public override PagerElement PagerElement { get { return PagerSettings.Last; } }

        #endregion

        #region Public properties

        public override int Index { get { return Owner.NumPages - 1; } }
        public override string CssClass { get { return "last"; } }
        #endregion
    }
}
