/*
 * Pager element whose text defaults to "...", with the text before the image. The overrides
 * restate these defaults for the DefaultValue attributes. IsTextDirty and IsTextImageRelationDirty
 * turn true once a value differs from its default, e.g. setting TextImageRelation to
 * ImageBeforeText.
 */
using System;
using System.Runtime.Versioning;
using System.ComponentModel;

namespace TELLAVEL.Turbo.Controls
{
	public class NextGroupElement : PagerElement
	{
		private const string DefaultText = "...";
		private const TextImageRelation DefaultTextImageRelation = TextImageRelation.TextBeforeImage;

		public NextGroupElement()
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
			get
			{
				return !string.Equals(Text, DefaultText);
			}
		}

		protected override bool IsTextImageRelationDirty
		{
			get
			{
				return TextImageRelation != DefaultTextImageRelation;
			}
		}
	}
}
