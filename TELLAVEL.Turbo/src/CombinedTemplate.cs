/*
 * Presents two markup templates as one named template. Its markup is the first template's markup
 * followed by the second's, and its script is joined the same way.
 */
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo
{
    public class CombinedTemplate : BaseMarkupTemplate
    {
        private IMarkupTemplate _first;
        private IMarkupTemplate _second;

        public CombinedTemplate(string name, IMarkupTemplate first, IMarkupTemplate second)
            : base(name)
        {
            _first = first;
            _second = second;
        }

        protected override void PrepareMarkupAndScript()
        {
            // The order is fixed: the first template's output always comes before the second's.
            // String concatenation treats a null part as empty.
            SetMarkup(_first.Markup + _second.Markup);
            SetScript(_first.Script + _second.Script);
        }

        public override void SerializeContents(JsonWriter jw)
        {
            base.SerializeContents(jw);
        }
    }
}
