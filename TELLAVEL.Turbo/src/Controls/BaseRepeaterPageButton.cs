/*
 * Renders a Repeater pager button as an anchor whose text, image and links can hold the
 * page-number placeholder. Subclasses choose the PagerElement from the Repeater's Pager settings,
 * the zero-based page Index and a CSS class; RepeaterPageButtonFirst picks the First element, page
 * 0 and the class "first". At render time the element's text and image fields are rewritten with
 * the one-based page number, rendered, then put back, since the same element object sits in the
 * pager settings.
 */
using System;
using System.Web.UI;

namespace TELLAVEL.Turbo.Controls
{
    public abstract class BaseRepeaterPageButton : BaseRepeaterControl
    {
        internal BaseRepeaterPageButton(Repeater repeater)
            : base(repeater)
        {
            // Each button has its own parser, so the handler resolves the placeholder with this
            // button's Index.
            _parser.ResolvePlaceholder += 
                parser_ResolvePlaceholder;
        }

        #region properties

        public abstract PagerElement PagerElement { get; }
        public abstract int Index { get; }
        public abstract String CssClass { get; }

        public PagerSettings PagerSettings { get { return Owner.Pager; } }

        /// <summary>
        /// Compares the zero-based Index with the Repeater's current page.
        /// </summary>
        public virtual bool Selected { get { return Index == Owner.ActualPageIndex; } }

        #endregion

        #region methods

        public override void RenderControl(HtmlTextWriter writer)
        {
            // Example: Index 0 gives 1; this one-based number replaces PageIndexToken in the image
            // source and alt text, while the parser fills the placeholder in the text.
            int index = Index + 1;

            // because of accessors, we have to maintain the value
            // save values
            string text = PagerElement.Text;
            string imageSrc = PagerElement.ImageSrc;
            string imageAlt = PagerElement.ImageAlt;

            // process strings
            PagerElement.Text = ParseString(PagerElement.Text);
            PagerElement.ImageSrc = (PagerElement.ImageSrc ?? "").Replace(Repeater.PageIndexToken, index.ToString());
            PagerElement.ImageAlt = (PagerElement.ImageAlt ?? "").Replace(Repeater.PageIndexToken, index.ToString());

            // render
            AddAttributesToRender(writer);
            writer.RenderBeginTag(HtmlTextWriterTag.A);
            PagerElement.Render(writer);
            writer.RenderEndTag();

            // restore values
            PagerElement.Text = text;
            PagerElement.ImageSrc = imageSrc;
            PagerElement.ImageAlt = imageAlt;
        }

        TELLAVEL.DotNetUtils.TemplateParser _parser = new TELLAVEL.DotNetUtils.TemplateParser();

        private string ParseString(string str)
        {
            return _parser.Parse(str ?? "");
        }
        private void parser_ResolvePlaceholder(object sender, TELLAVEL.DotNetUtils.ResolvePlaceholderEventArgs e)
        {
            switch (e.Placeholder)
            {
                case Repeater.PageIndexPlaceHolder:
                    e.Result = (Index + 1).ToString();
                    break;
            }
        }

        protected virtual void AddAttributesToRender(HtmlTextWriter writer)
        {
            // The selected button, the current page, gets no href. Otherwise the element's own
            // Default and JSEnabled links are used, with each empty part filled from the
            // pager-wide ButtonHref, and both are parsed for the page placeholder; when both are
            // still empty, a single-space href is written.
            if (!Selected)
            {
                var href = new DualHref(this.PagerElement.Href);
                if (string.IsNullOrEmpty(href.Default))
                    href.Default = this.PagerSettings.ButtonHref.Default;
                if (string.IsNullOrEmpty(href.JSEnabled))
                    href.JSEnabled = this.PagerSettings.ButtonHref.JSEnabled;

                if (!href.IsEmpty)
                {
                    Link.AddHrefAttribute(
                        writer,
                        this,
                        new DualHref
                        {
                            Default = ParseString(href.Default),
                            JSEnabled = ParseString(href.JSEnabled)
                        });
                }
                else
                    writer.AddAttribute(HtmlTextWriterAttribute.Href, " ");
            }
            // A hidden element is still rendered, only styled display:none.
            if (!PagerElement.Visible)
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            if (!string.IsNullOrEmpty(CssClass))
                writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClass);
        }

        #endregion
    }

    public class RepeaterPageButtonFirst : BaseRepeaterPageButton
    {
        internal RepeaterPageButtonFirst(Repeater repeater)
            : base(repeater)
        {
        }

        #region properties

        public override PagerElement PagerElement
        {
            get
            {
                return PagerSettings.First;
            }
        }
        public override int Index
        {
            get
            {
                return 0;
            }
        }
        public override string CssClass { get { return "first"; } }

        #endregion
    }
}
