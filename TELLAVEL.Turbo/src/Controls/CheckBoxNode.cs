using System;
using System.Web.UI;
using System.ComponentModel;
using TELLAVEL.JSON;
using TELLAVEL.Turbo;

namespace TELLAVEL.Turbo.Controls
{
  public class CheckBoxNode : BaseTextNode
  {
    public CheckBoxNode()
    {
    }

    /// <summary>'Checked' state of the check box.
    /// </summary>
    [DefaultValue(false), NotifyParentProperty(true)]
    public bool Checked { get; set; }

    protected override TreeNodeType Type { get { return TreeNodeType.CheckBox; } }

    /// <summary>In derived classes that add more field(s) to the serialized content,
    /// they are supposed to:
    /// 1. Call the base class implementation of this method.
    /// 2. Serialize the new fields with short names not conflicting with those in the base class.
    /// </summary>
    public override void SerializeContents(JsonWriter jw)
    {
      base.SerializeContents(jw);
      // False is the default, so only a checked node writes "K". A missing "K" on read leaves
      // Checked false on a new node.
      if (Checked) {
        jw.PropertyName("K");  jw.Value(Checked);
      }
    }

    /// <summary>In the derived implementation of this method, if the short property name was not recognized,
    /// it must be passed to the base class implementation.
    /// </summary>
    public override void DeserializeContent(IJsonReader jr, string propShortName)
    {
      switch (propShortName) {
        // This throws if the value under "K" is not a JSON boolean.
        case "K": Checked = (bool)jr.Value; break;
        default: base.DeserializeContent(jr, propShortName); break;
      }
    }

    protected override void RenderContentsMain(TreeView owner, TreeNodePosition position, int level, HtmlTextWriter writer)
    {
      // The title must be queued before RenderBeginTag so that it lands on the label, not on the
      // input.
      if (!string.IsNullOrEmpty(ToolTip))
        writer.AddAttribute(HtmlTextWriterAttribute.Title, ToolTip);
      writer.RenderBeginTag(HtmlTextWriterTag.Label);
      // The input sits inside the label, so clicking the text also toggles the box.
      writer.AddAttribute(HtmlTextWriterAttribute.Type, "checkbox");
      if (Checked) writer.AddAttribute(HtmlTextWriterAttribute.Checked, "checked");
      writer.RenderBeginTag(HtmlTextWriterTag.Input);
      writer.RenderEndTag(); // Input
      writer.Write(" ");
      writer.Write(Text);
      writer.RenderEndTag(); // Label
    }
  }
}
