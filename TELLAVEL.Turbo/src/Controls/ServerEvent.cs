/*
 * Wraps a typed server-side event handler for a control, reports whether any handler is attached,
 * and builds the client script that raises the event. When a handler is attached, the script calls
 * $SimpleControl.Raise followed by the event name. It passes an optional client callback, the post
 * scenario's client ID or null, and the serialized argument. Without a handler, the base script is
 * used. EnsureScenario names a scenario and registers it with the page, and that gives
 * AddAttributes a scenario ID to render.
 */
using System;
using System.Web.UI; // HtmlTextWriter
using System.ComponentModel;
using TELLAVEL.JSON;
using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo.Controls
{
  public class ServerEvent<T> : BaseServerEvent, IServerEvent<T> where T : EventArgs
  {
    private EventHandler<T> _event;

    public ServerEvent() : base() {}

    public void CopyFrom(ServerEvent<T> source)
    {
      // Copies the base state and then shares the source's handler delegate rather than creating a
      // new one.
      base.CopyFrom(source);
      _event = source._event;
    }

    /// <summary>Raises the event. Allows it to be declared protected (otherwise C#
    /// allows only the dclaring class to raise an event.
    /// </summary>
    public void Raise(object sender, T e)
    {
      if (_event != null)
        _event(sender, e);
    }

    #region IServerEvent Members

    /// <summary>
    /// True only while at least one handler is attached through Server.
    /// </summary>
    public override bool Active { get { return _event != null; } }

    [Browsable(false)]
    public string PreparedPostScenarioId { get { return PostScenario == null ? null : PostScenario.ClientID; }}

    #endregion

    public event EventHandler<T> Server { add { _event += value;  } remove { _event -= value; }}

    public override void AddAttributes(HtmlTextWriter writer)
    {
      base.AddAttributes(writer);
      if (PostScenario != null)
        writer.AddAttribute(_name+"-Server", PreparedPostScenarioId);
    }

    /// <summary>
    /// Does nothing in design mode. The first scenario is named from the owner's client ID, an
    /// underscore and _name, then added to the page and kept. Later calls merge into the kept
    /// scenario through Ensure instead of registering another one.
    /// </summary>
    public void EnsureScenario(PostScenario scenario)
    {
      if (_owner.get_IsDesignMode()) return;
      PostScenario ps = PostScenario;
      if (ps == null) {
        scenario.ID = _owner.ClientID + "_" + _name;
        _owner.TPage.Scenarios.Add(scenario);
        PostScenario = scenario;
      }
      else
        ps.Ensure(scenario);
    }

    protected override string DoGetEventScript(object argument)
    {
      if (Active) {
        // The script posts the element's id or name as the trigger, so the element needs one.
        _owner.EnsureIdRendered();
        string s = GetEventClientScript(argument);
        // An empty client script is passed as the literal null rather than as an empty function.
        if (!string.IsNullOrEmpty(s))
          s = string.Format("function() {{ {0} }}", s);
        else
          s = "null";
        return string.Format("return $SimpleControl.Raise{0}(event, {1}, {2}, {3});",
          _name, s, PostScenario == null ? "null" : "'" + PostScenario.ClientID + "'",
            SerializeArgument(argument));
      }
      else
        return base.DoGetEventScript(argument);
    }
  }
}
