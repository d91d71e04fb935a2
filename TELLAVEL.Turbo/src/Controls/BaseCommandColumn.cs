/*
 * Grid column whose cells carry a client-side click script: Click.Client when set, else a
 * FireCommand call built from the Command name, else none.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using TELLAVEL.Turbo.Design;
using System.Drawing.Design;

namespace TELLAVEL.Turbo.Controls
{
    public abstract class BaseCommandColumn : BasePresetColumn
    {
        SimpleClientEvent _click = new SimpleClientEvent();

        public BaseCommandColumn()
        {
            // Starts empty rather than null, matching the DefaultValue of "".
            Command = "";
        }

        #region properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SimpleClientEvent Click
        {
            get
            {
                return _click;
            }
        }

        [DefaultValue("")]
        public string Command { get; set; }
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string ClickClientJS
        {
            // Example: with Click.Client empty and Command "Delete", the result is return
            // this.get_Container().FireCommand('Delete'); with both empty it is null.
            get
            {
                if (!string.IsNullOrEmpty(Click.Client))
                    return Click.Client;

                if (!string.IsNullOrEmpty(Command))
                    return string.Format("return this.get_Container().FireCommand('{0}');", Command);

                return null;
            }
        }
        #endregion
    }
}
