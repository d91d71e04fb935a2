/*
 * Tree node of type Expansion that renders its text as an anchor with an empty href.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using TELLAVEL.DotNetUtils;
using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo.Controls
{
    public class ExpansionNode : BaseTextNode
    {
        protected override TreeNodeType Type
        {
            get { return TreeNodeType.Expansion; }
        }

        protected override void RenderContentsMain(TreeView owner, TreeNodePosition position, int level, HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Href, "");
            writer.RenderBeginTag(HtmlTextWriterTag.A);
            writer.Write(Text);
            writer.RenderEndTag();
        }
    }
}
