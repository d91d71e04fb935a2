/*
 * Toggle control that adds type="checkbox" to its rendered attributes before those its base adds.
 */
using System;
using System.Web.UI;

namespace TELLAVEL.Turbo.Controls
{
  public class CheckBox : BaseToggleControl
  {
    protected override void AddAttributesToRender(HtmlTextWriter writer)
    {
      writer.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
      base.AddAttributesToRender(writer);
    }
  }
}
