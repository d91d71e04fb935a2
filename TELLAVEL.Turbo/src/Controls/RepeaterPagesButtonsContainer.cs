/*
 * Renders the repeater's page buttons in a span with class "pages", reusing one button re-indexed
 * for each page.
 */
using System.Web.UI;
using TELLAVEL.DotNetUtils;

namespace TELLAVEL.Turbo.Controls
{
    public class RepeaterPagesButtonsContainer : BaseRepeaterControl
    {
        private RepeaterPageButtonNormal _button;

        internal RepeaterPagesButtonsContainer(Repeater repeater)
            : base(repeater)
        {
            _button = new RepeaterPageButtonNormal(repeater);
            Controls.Add(_button);
        }

        public override void RenderControl(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "pages");
            writer.RenderBeginTag(HtmlTextWriterTag.Span);
            IntRange pagesRange = Owner.PagesRange;
            // End is exclusive, e.g. Start 2 and End 5 render buttons for pages 2, 3 and 4.
            for (int i = pagesRange.Start; i < pagesRange.End; i++)
            {
                _button.SetIndex(i);
                _button.RenderControl(writer);
            }
            writer.RenderEndTag();
        }
    }
}
