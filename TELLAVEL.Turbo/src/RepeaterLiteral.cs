/*
 * Renders literal repeater text after replacing matches of the repeater's items-container pattern
 * with an id attribute made of the owner's client ID plus _C.
 */
using System;
using System.Web.UI;
using TELLAVEL.JSON;
using TELLAVEL.Web.Utils;
using TELLAVEL.Turbo.Controls;

namespace TELLAVEL.Turbo
{
  public class RepeaterLiteral : BaseRepeaterControl
  {
    public RepeaterLiteral(Repeater owner) : base(owner) {}
    public string Text { get; set; }
    public override void RenderControl(HtmlTextWriter writer)
    {
      writer.Write(Repeater._rgxItemsContainer.Replace(Text, string.Format("id=\"{0}_C\"", Owner.ClientID)));
    }
  }
}
