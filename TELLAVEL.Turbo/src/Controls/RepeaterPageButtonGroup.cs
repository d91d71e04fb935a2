using System;
using System.Web.UI;

namespace TELLAVEL.Turbo.Controls
{
  // *********************************************************************
  //  Abstract: BaseRepeaterPageButtonGroup
  //
  /// <summary>
  /// Represents the base class of the implementation of a group of repeater page
  /// buttons.
  /// </summary>
  /// ********************************************************************/
  public abstract class BaseRepeaterPageButtonGroup : BaseRepeaterPageButton
  {
    public BaseRepeaterPageButtonGroup(Repeater repeater)
      : base(repeater)
    {
    }


    protected override void AddAttributesToRender(HtmlTextWriter writer)
    {
      base.AddAttributesToRender(writer);

      if(Selected)
      {
        // The selected group button is hidden with visibility rather than display, so it keeps its
        // place in the pager layout.
        writer.AddStyleAttribute(HtmlTextWriterStyle.Visibility, "hidden");
      }
    }

  }


  // *********************************************************************
  //  Class: RepeaterPageButtonPreviousGroup
  //
  public class RepeaterPageButtonPreviousGroup : BaseRepeaterPageButtonGroup
  {
    internal RepeaterPageButtonPreviousGroup(Repeater repeater)
      : base(repeater)
    {
    }

    public override PagerElement PagerElement
    {
      get { return PagerSettings.PreviousGroup; }
    }

    public override int Index
    {
      // One button group back, clamped to the first page.
      get { return Math.Max(0, Owner.ActualPageIndex - PagerSettings.ButtonCount); }
    }

    public override bool Selected
    {
      // Hidden when the visible range already starts at the first page.
      get { return Owner.PagesRange.Start == 0; }
    }

    public override string CssClass
    {
      get { return "previous_group"; }
    }
  }

  // *********************************************************************
  //  Class: RepeaterPageButtonNextGroup
  //
  /// <summary>
  /// Represents the button to go to the next group of pages in repeater
  /// </summary>
  /// ********************************************************************/
  public class RepeaterPageButtonNextGroup : BaseRepeaterPageButtonGroup
  {
    internal RepeaterPageButtonNextGroup(Repeater repeater)
      : base(repeater)
    {
    }

    public override PagerElement PagerElement
    {
      get { return PagerSettings.NextGroup; }
    }

    // *********************************************************************
    //  Index
    //
    /// ********************************************************************/
    public override int Index
    {
      // This jumps ahead by one button group, clamped to the last page. For example, with page 3,
      // ButtonCount 10 and 8 pages, it gives min(7, 13) = 7.
      get { return Math.Min(Owner.NumPages - 1, Owner.ActualPageIndex + PagerSettings.ButtonCount); }
    }

    public override bool Selected
    {
      // The button counts as selected, and so is hidden, when the visible range already reaches
      // the last page.
      get { return Owner.PagesRange.End == Owner.NumPages; }
    }

    public override string CssClass
    {
      get { return "next_group"; }
    }

  }
}
