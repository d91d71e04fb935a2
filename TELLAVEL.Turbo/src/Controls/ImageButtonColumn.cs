/*
 * Renders a command column's cell as an ImageButton with image Src in view and edit mode alike.
 * The ID falls back to "btn" plus Command, and the click script, CSS class and style come from
 * ViewControl.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.Design;

namespace TELLAVEL.Turbo.Controls {
public class ImageButtonColumn : BaseCommandColumn {
   public string Src {get;set;}

   public override void CreateViewItem(Control container, Grid owner) {
      // The default is stored back into ViewControl.Id, so the edit item reuses the same ID.
      if (String.IsNullOrEmpty(ViewControl.Id))
         ViewControl.Id = "btn" + Command;

      ImageButton image = new ImageButton {ID = ViewControl.Id, CssClass = ViewControl.CssClass, Src = Src};
      image.Click.Client = ClickClientJS;
      image.Attributes["style"] = ViewControl.Style;
      container.Controls.Add(image);
   }

   public override void CreateEditItem(Control container, Grid owner) {
      if (String.IsNullOrEmpty(ViewControl.Id))
         ViewControl.Id = "btn" + Command;

      ImageButton image = new ImageButton { ID = ViewControl.Id, CssClass = ViewControl.CssClass, Src = Src };
      image.Click.Client = ClickClientJS;
      image.Attributes["style"] = ViewControl.Style;
      container.Controls.Add(image);
   }
}
}
