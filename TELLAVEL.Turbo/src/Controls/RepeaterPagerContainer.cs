/*
 * Renders one pager bar for a repeater as a div holding the first, previous, previous-group,
 * page-number, next-group, next and last buttons, in that order.
 */
using System.Web.UI;

namespace TELLAVEL.Turbo.Controls
{
  // *********************************************************************
  //  Class: RepeaterPagerContainer
  //
  /// ********************************************************************/
  public class RepeaterPagerContainer : BaseRepeaterControl
  {
    private string _idPostfix;
    private PagerPosition _position;
    private string _cssClass;


    internal RepeaterPagerContainer(Repeater rpt, string cssClass, string idPostfix, PagerPosition position)
      : base(rpt)
    {
      _cssClass = cssClass;
      _idPostfix = idPostfix;
      _position = position;

      Controls.Add(new RepeaterPageButtonFirst(Owner));
      Controls.Add(new RepeaterPageButtonPrevious(Owner));
      Controls.Add(new RepeaterPageButtonPreviousGroup(Owner));
      Controls.Add(new RepeaterPagesButtonsContainer(Owner));
      Controls.Add(new RepeaterPageButtonNextGroup(Owner));
      Controls.Add(new RepeaterPageButtonNext(Owner));
      Controls.Add(new RepeaterPageButtonLast(Owner));
    }

    // *********************************************************************
    //  RenderControl
    //
    /// ********************************************************************/
    public override void RenderControl(HtmlTextWriter writer)
    {
      // The numeric value of the pager's DisplayMode serves as the least number of pages needed to
      // show the bar.
      int threshold = (int)Owner.Pager.DisplayMode;

      // The div is still written but hidden when the pager size is 0, when there are fewer pages
      // than the threshold, or when the pager's Position flags do not include every bit of this
      // container's position.
      if(Owner.Pager.Size == 0 || Owner.NumPages < threshold || (Owner.Pager.Position & _position) != _position)
      {
        writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
      }

      // The postfix keeps the ids distinct when one repeater renders more than one pager
      // container.
      writer.AddAttribute(HtmlTextWriterAttribute.Id, Owner.ClientID+_idPostfix);
      writer.AddAttribute(HtmlTextWriterAttribute.Class, _cssClass);
      writer.RenderBeginTag(HtmlTextWriterTag.Div);


      RenderChildren(writer);

      writer.RenderEndTag();
    }
  }
}
