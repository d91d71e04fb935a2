/*
 * Registers the client scripts that simple controls share, as a static helper.
 */
using System.Web.UI;

namespace TELLAVEL.Turbo.Controls
{
  public static class SimpleControlCommon
  {
    // *********************************************************************
    //  RegisterIncludes
    //
    /// ********************************************************************/
    public static void RegisterIncludes(ISimpleControl ctl,IncludeCollection includes)
    {
      includes.Add(Script.FieldBinding);
      includes.Add(Script.ServerEventSender);
      includes.Add(Script.EventDefinition);
      includes.Add(Script.String_EndsWith);
      includes.Add(Script.Events_GetSender);
      // The SimpleControl script is an embedded resource found in the assembly of
      // BaseCommandControl.
      includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Simple.SimpleControl.js",typeof(BaseCommandControl)));
    }
  }
}
