/*
 * Base tree node that carries a display text and a tooltip and moves them to and from JSON under
 * the short names "Tx" and "T". Empty values are not written, so after deserialisation they keep
 * the constructor's "" defaults. Unknown names are passed on to the base node.
 */
using System.ComponentModel;
using System.Web.UI;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls
{
	public abstract class BaseTextNode : BaseTreeNode
	{
		public BaseTextNode()
		{
			Text = "";
			ToolTip = "";
		}

		[DefaultValue("")]
		public string Text { get; set; }

		[DefaultValue("")]
		public string ToolTip { get; set; }

		public override void SerializeContents(JsonWriter jw)
		{
			base.SerializeContents(jw);
			if (!string.IsNullOrEmpty(Text))
			{
				jw.PropertyName("Tx");
				jw.Value(Text);
			}
			if (!string.IsNullOrEmpty(ToolTip))
			{
				jw.PropertyName("T");
				jw.Value(ToolTip);
			}
		}
		public override void DeserializeContent(IJsonReader jr, string propShortName)
		{
			switch (propShortName)
			{
				case "Tx":
					Text = (string)jr.Value;
					break;
				case "T":
					ToolTip = (string)jr.Value;
					break;
				default:
					base.DeserializeContent(jr, propShortName);
					break;
			}
		}
	}
}
