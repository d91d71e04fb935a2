/*
 * Writes a string property that holds a control id to JSON as the client id of the control that id
 * names, or as JSON null when no control is found.
 */
using System.Web.UI;
using TELLAVEL.JSON;
using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo.Controls
{
  public class ControlIdPropertyDefinition : PropertyDefinition<string>
  {
    public ControlIdPropertyDefinition(string name, string shortName, string defaultValue = null)
      : base(name, shortName, defaultValue) {}

    protected override void DoSerializeValue(TControl control, JsonWriter jw)
    {
      // The stored value is a server-side id, so it is resolved to a control before anything is
      // written.
      Control target = control.FindControlGlobal(GetValue(control));
      if (target == null)
        jw.Null();
      else
      {
        // The client finds the control by this id, so it must be rendered.
        target.EnsureIdRendered();
        jw.Value(target.ClientID, false, null);
      }
    }
  }
}
