/*
 * Limits the base ID listing to controls that derive from BaseCommandControl.
 */
using TELLAVEL.Turbo.Controls;
using System.Web.UI;

namespace TELLAVEL.Turbo.Design
{
  public class CommandControlIdLister : BaseControlIdLister
  {
    protected override bool ControlMatches(Control c) { return c is BaseCommandControl; }
  }
}
