/*
 * Pager element whose text defaults to the repeater's page-index token and whose image comes
 * before the text by default.
 */
using System;
using System.ComponentModel;
using TELLAVEL.Turbo;
using TELLAVEL.JSON;
using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo.Controls
{
  public class NormalPageElement : PagerElement
  {
    private const string DefaultText               = Repeater.PageIndexToken;
    private const TextImageRelation DefaultTextImageRelation = TELLAVEL.Turbo.TextImageRelation.ImageBeforeText;

    public NormalPageElement() : base()
    {
      Text               = DefaultText;
      TextImageRelation  = DefaultTextImageRelation;
    }

    [DefaultValue(DefaultText)]            public override string Text               {
      get { return base.Text; } set { base.Text = value; } }
    [DefaultValue(DefaultTextImageRelation)] public override TextImageRelation TextImageRelation  {
      get { return base.TextImageRelation; } set { base.TextImageRelation = value; } }

    /// <summary>
    /// The dirty checks compare against the same constants that the constructor assigns and
    /// DefaultValue declares, so properties left at their defaults do not count as changed.
    /// </summary>
    protected override bool IsTextDirty              { get { return !string.Equals(Text, DefaultText); } }
    protected override bool IsTextImageRelationDirty { get { return TextImageRelation != DefaultTextImageRelation; }}
  }
}
