/*
 * Pager element whose text defaults to "<<", with the image before the text. The overrides only
 * restate these defaults for the DefaultValue attributes. The dirty flags turn true once a value
 * differs from its default, e.g. setting Text to "First" makes IsTextDirty true.
 */
using System;
using System.ComponentModel;

namespace TELLAVEL.Turbo.Controls
{
	public class FirstPageElement : PagerElement
	{
		private const string DefaultText = "<<";
		private const TextImageRelation DefaultTextImageRelation = TextImageRelation.ImageBeforeText;

		public FirstPageElement()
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
