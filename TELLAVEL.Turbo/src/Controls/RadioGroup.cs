/*
 * A span field hidden with display none that tracks registered radio buttons and exposes the
 * selected one by its ID. The selection lives in each button's boolean Value. Setting
 * SelectedButton or Value clears every button except the match. Reading returns the first button
 * whose Value is true. Buttons join through Register, which rejects any button whose GroupId
 * differs from this group's ID.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using TELLAVEL.Turbo;

namespace TELLAVEL.Turbo.Controls
{
  public class RadioGroup : BaseFieldControl<string>
  {
    private List<RadioButton> _buttons = new List<RadioButton>();

    public RadioGroup() : base()
    {
      Tag = HtmlTextWriterTag.Span;
      Style[HtmlTextWriterStyle.Display] = "none";
    }

    public List<RadioButton> Buttons { get { return _buttons; } }

    public RadioButton SelectedButton {
      // Returns the first checked button in registration order, or null when no button is
      // registered or checked.
      get { return Buttons.Find(b => b.Value); }
      set {
        foreach (RadioButton b in Buttons)
          b.Value = b == value;
      }
    }

    public override string Value { // This is set server side, so it's never really client-side value...
      get {
        RadioButton rb = SelectedButton;
        return rb == null ? null : rb.ID;
      }
      set {
        // An ID that matches no button leaves every button unchecked.
        foreach (RadioButton b in Buttons)
          b.Value = string.Equals(b.ID, value);
      }
    }

    public void Register(RadioButton button)
    {
      if (!string.Equals(button.GroupId, ID))
        throw new ArgumentException(string.Format("Radio button '{0}' does not belong to group '{1}' but to group '{2}'.",
                                                  button.ID, ID, button.GroupId));
      _buttons.Add(button);
    }

    /// <summary>
    /// Reading always yields null. Writing selects a button by ID through Value.
    /// </summary>
    protected internal override string SerializedValue { get { return null; } set { Value = value; }}

    protected internal override void RegisterIncludes(IncludeCollection includes)
    {
      base.RegisterIncludes(includes);
      includes.Add(new ScriptResourceInclude
                   ("TELLAVEL.Turbo.Res.JS.Simple.RadioGroup.js", typeof(BaseCommandControl)));
    }

    protected override void AddAttributesToRender(HtmlTextWriter writer)
    {
      base.AddAttributesToRender(writer);
      writer.AddAttribute(HtmlTextWriterAttribute.Type, "radiogroup");
    }

    protected override bool IsNameAttributeRendered()
    {
      // The name attribute is rendered for this control whatever the base would decide.
      return true;
    }
  }
}
