using System;
using System.ComponentModel;

namespace TELLAVEL.Turbo.Controls
{
  // *********************************************************************
  //  Class: PreviousGroupElement
  //
  /// <summary>
  /// Defines the element to be rendered as navigation button to the previous
  /// group of pages
  /// </summary>
  /// ********************************************************************/
  public class PreviousGroupElement : PagerElement
  {
    /// <summary>
    /// This default must match the DefaultValue attribute and the dirty checks, so that only
    /// non-default values count as changed.
    /// </summary>
    private const string DefaultText = "...";
    private const TextImageRelation DefaultTextImageRelation = TextImageRelation.ImageBeforeText;



    // *********************************************************************
    //  PreviousGroupElement
    //
    /// <summary>
    /// Creates a new instance of PreviousGroupElement class
    /// </summary>
    /// ********************************************************************/
    public PreviousGroupElement()
    {
      Text = DefaultText;
      TextImageRelation = DefaultTextImageRelation;
    }


    // *********************************************************************
    //  Text
    //
    /// <summary>
    /// Gets or sets the text to be displayed. It is
    /// replaced in <see cref="HtmlTemplate"/> by {0}
    /// </summary>
    /// ********************************************************************/
    [DefaultValue(DefaultText)]
    public override string Text { get { return base.Text; } set { base.Text = value; } }


    // *********************************************************************
    //  TextImageRelation
    //
    /// <summary>
    /// Gets or sets the relation of the Text (text) and SourceUrl (image) properties.
    /// This affects the arrangement of self 
    /// </summary>
    /// ********************************************************************/
    [DefaultValue(DefaultTextImageRelation)]
    public override TextImageRelation TextImageRelation { get { return base.TextImageRelation; } set { base.TextImageRelation = value; } }
    /// <summary>
    /// Text counts as changed only when it differs from "...", which keeps the default out of the
    /// serialised output.
    /// </summary>
    protected override bool IsTextDirty {get { return !string.Equals(Text,DefaultText); } }
    protected override bool IsTextImageRelationDirty { get { return TextImageRelation != DefaultTextImageRelation; } }

  }
}
