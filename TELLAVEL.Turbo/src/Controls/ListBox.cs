/*
 * Multi-value list control that renders a size attribute from Rows, which is 3 by default, and
 * renders the multiple attribute only when Multiple is set.
 */
using System.Web.UI;
using TELLAVEL.Web.Utils;
using System.ComponentModel;

namespace TELLAVEL.Turbo.Controls
{
  public class ListBox : BaseMultiValueListControl
  {
    public ListBox() : base() { Rows = 3; }
    [DefaultValue(false)] public bool Multiple { get; set; }
    [DefaultValue(3)]    public int  Rows     { get; set; }

    protected override void AddAttributesToRender(HtmlTextWriter writer)
    {
      if (Multiple) writer.AddAttribute(HtmlTextWriterAttribute.Multiple, "true");
      writer.AddAttribute(HtmlTextWriterAttribute.Size, Rows.ToString());
      base.AddAttributesToRender(writer);
    }
  }
}
