using System;
using System.ComponentModel;

namespace TELLAVEL.Turbo.Controls
{
	/// <summary>
	/// Implements next page button element.
	/// </summary>
	public class NextPageElement : PagerElement
	{
		/// <summary>
		/// The constants are used both for the constructor defaults and for the dirty checks, so
		/// the two always agree.
		/// </summary>
		private const string DefaultText = ">";
		private const TextImageRelation DefaultTextImageRelation = TextImageRelation.TextBeforeImage;

		/// <summary>
		/// Constructor.
		/// </summary>
		public NextPageElement()
		{
			// Setting the defaults here keeps the DefaultValue attributes and the dirty checks in
			// step with the real starting state.
			this.Text = NextPageElement.DefaultText;
			this.TextImageRelation = NextPageElement.DefaultTextImageRelation;
		}

		/// <summary>
		/// Gets/Sets the text.
		/// </summary>
		[DefaultValue(NextPageElement.DefaultText)]
		public override string Text
		{
			get {return base.Text;}
			set {base.Text = value;}
		}

		/// <summary>
		/// Gets/Sets the <see cref="TextImageRelation"/> to use.
		/// </summary>
		[DefaultValue(NextPageElement.DefaultTextImageRelation)]
		public override TextImageRelation TextImageRelation
		{
			get {return base.TextImageRelation;}
			set {base.TextImageRelation = value;}
		}

		/// <summary>
		/// Returns true if <see cref="Text"/> is modified.
		/// </summary>
		protected override bool IsTextDirty
		{get{return !string.Equals(this.Text, NextPageElement.DefaultText);}}

		/// <summary>
		/// Returns true if <see cref="TextImageRelation"/> is modified.
		/// </summary>
		protected override bool IsTextImageRelationDirty
		{get {return this.TextImageRelation != NextPageElement.DefaultTextImageRelation;}}
	}
}
