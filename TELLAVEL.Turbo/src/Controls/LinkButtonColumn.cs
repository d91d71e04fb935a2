/*
 * Grid column whose view and edit cells each hold a LinkButton with the column's Text, styled from
 * ViewControl and carrying the inherited click script.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using TELLAVEL.Turbo.Design;
using System.Drawing.Design;

namespace TELLAVEL.Turbo.Controls
{
    public class LinkButtonColumn : BaseCommandColumn
    {
        #region properties
        public string Text { get; set; }
        #endregion

        #region implementation

        public override void CreateViewItem(System.Web.UI.Control container, Controls.Grid owner)
        {
            // An unset ID is filled from the command, e.g. Command "Edit" gives btnEdit, and is
            // stored back into ViewControl, so every later row reuses it.
            if (string.IsNullOrEmpty(ViewControl.Id))
                ViewControl.Id = "btn" + Command;

            LinkButton btn =
                new LinkButton
                {
                    ID = ViewControl.Id,
                    CssClass = ViewControl.CssClass,
                    Text = Text
                };
            // LinkButton here resolves to this namespace's own class, ahead of the WebForms one
            // brought in by the using directive, and it is that class that has a Click object with
            // a client script.
            btn.Click.Client = ClickClientJS;
            btn.Attributes["style"] = ViewControl.Style;

            container.Controls.Add(btn);
        }
        public override void CreateEditItem(System.Web.UI.Control container, Controls.Grid owner)
        {
            if (string.IsNullOrEmpty(ViewControl.Id))
                ViewControl.Id = "btn" + Command;

            LinkButton btn =
                new LinkButton
                {
                    ID = ViewControl.Id,
                    CssClass = ViewControl.CssClass,
                    Text = Text
                };
            btn.Click.Client = ClickClientJS;
            btn.Attributes["style"] = ViewControl.Style;

            container.Controls.Add(btn);
        }
        #endregion
    }
}
