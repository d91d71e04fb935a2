/*
 * Renders a command column's cell as a Button in view and edit mode alike. The ID falls back to
 * "btn" plus Command, and the client click script, CSS class and inline style come from the
 * ViewControl settings.
 */
using System;
using System.Web.UI.WebControls;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.Design;

namespace TELLAVEL.Turbo.Controls {
   public class ButtonColumn : BaseCommandColumn {
      public string Text { get; set; }

      public override void CreateViewItem(Control container, Grid owner) {
         // The default is written back into ViewControl.Id, so later calls and the edit item reuse
         // the same ID.
         if (String.IsNullOrEmpty(ViewControl.Id))
            ViewControl.Id = "btn" + Command;

         var button = new Button { ID = ViewControl.Id, CssClass = ViewControl.CssClass, Text = Text };
         button.Click.Client = ClickClientJS;
         button.Attributes["style"] = ViewControl.Style;
         container.Controls.Add(button);
      }

      public override void CreateEditItem(Control container, Grid owner) {
         if (String.IsNullOrEmpty(ViewControl.Id))
            ViewControl.Id = "btn" + Command;

         var button = new Button { ID = ViewControl.Id, CssClass = ViewControl.CssClass, Text = Text };
         button.Click.Client = ClickClientJS;
         button.Attributes["style"] = ViewControl.Style;
         container.Controls.Add(button);
      }
   }
}
