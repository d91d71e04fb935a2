/*
 * Pager element for jumping to the last page. It defaults to the text ">>" placed before its
 * image. Its dirty checks compare against these defaults, so only changed values count as dirty.
 */
using System.ComponentModel;

namespace TELLAVEL.Turbo.Controls
{
    public class LastPageElement : PagerElement
    {
        /// <summary>
        /// Declared as constants so the DefaultValue attributes below can use them.
        /// </summary>
        private const string DefaultText = ">>";
        private const TextImageRelation DefaultTextImageRelation = TextImageRelation.TextBeforeImage;

        public LastPageElement()
        {
            Text = DefaultText;
            TextImageRelation = DefaultTextImageRelation;
        }

        [DefaultValue(DefaultText)]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        [DefaultValue(DefaultTextImageRelation)]
        public override TextImageRelation TextImageRelation
        {
            get
            {
                return base.TextImageRelation;
            }
            set
            {
                base.TextImageRelation = value;
            }
        }

        protected override bool IsTextDirty
        {
            // Ordinal comparison: ">>" is not dirty, while "Last" or an empty text is.
            get { return !string.Equals(Text, DefaultText); }
        }

        protected override bool IsTextImageRelationDirty
        {
            // Any relation other than TextBeforeImage marks this element dirty.
            get { return TextImageRelation != DefaultTextImageRelation; }
        }
    }
}
