/*
 * A tree node that carries a selection value besides its text and tooltip. It renders the text
 * HTML-encoded inside an anchor with an empty href. It adds the value to the JSON under "V",
 * leaving the value out when empty, and passes other property names to BaseTextNode.
 */
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls
{
	public class SelectionNode : BaseTextNode
	{
		public SelectionNode()
		{
			Value = "";
		}
		[NotifyParentProperty(true)]
		[DefaultValue("")]
		public string Value { get; set; }
		protected override TreeNodeType Type
		{
			get { return TreeNodeType.Selection; }
		}

		protected override void RenderContentsMain(TreeView owner, TreeNodePosition position, int level, HtmlTextWriter writer)
		{
			writer.AddAttribute(HtmlTextWriterAttribute.Href, "");
			writer.RenderBeginTag(HtmlTextWriterTag.A);
			writer.Write(HttpUtility.HtmlEncode(Text));
			writer.RenderEndTag();
		}

		public override void SerializeContents(JsonWriter jw)
		{
			base.SerializeContents(jw);
			if (!string.IsNullOrEmpty(Value))
			{
				jw.PropertyName("V");
				jw.Value(Value);
			}
		}
		public override void DeserializeContent(IJsonReader jr, string propShortName)
		{
			switch (propShortName)
			{
				case "V":
					Value = (string)jr.Value;
					break;
				default:
					base.DeserializeContent(jr, propShortName);
					break;
			}
		}
	}
}
