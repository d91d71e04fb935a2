/*
 * Pager element for the previous page, defaulting to "<" text with the image before it; its dirty
 * flags report only values that differ from those defaults.
 */
using System.ComponentModel;

namespace TELLAVEL.Turbo.Controls
{
    public class PreviousPageElement : PagerElement
    {
        #region Constants

        private const string DefaultText = "<";
        private const TextImageRelation DefaultTextImageRelation = TextImageRelation.ImageBeforeText;

        #endregion

        #region Constructors

        public PreviousPageElement()
        {
            Text = DefaultText;
            TextImageRelation = DefaultTextImageRelation;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Matches DefaultText, so designer tooling treats "&lt;" as the default.
        /// </summary>
        [DefaultValue(DefaultText)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }

        [DefaultValue(typeof(TextImageRelation), "ImageBeforeText")]
        public override TextImageRelation TextImageRelation
        {
            get { return base.TextImageRelation; }
            set { base.TextImageRelation = value; }
        }

        #endregion

        #region Protected Properties

        protected override bool IsTextDirty
        {
            // Ordinal comparison with the default, e.g. setting Text back to "<" makes it not
            // dirty again.
            get { return string.Equals(Text, DefaultText) == false; }
        }

        protected override bool IsTextImageRelationDirty
        {
            get { return (TextImageRelation != DefaultTextImageRelation); }
        }

        #endregion
    }
}
