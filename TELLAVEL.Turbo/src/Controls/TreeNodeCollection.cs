using System.ComponentModel;
using System.Web.UI;
using TELLAVEL.DotNetUtils;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls
{
    public class TreeNodeCollection : VList<BaseTreeNode>, IJsonCompatible
    {
        /// <summary>
        /// For internal use. Recursively searches the tree for a node with the given unique ID.
        /// </summary>
        /// <param name="uniqueId">The unique ID of the node to find.</param>
        /// <returns>The node with the given unique ID, or null if no such node was found.</returns>
        public BaseTreeNode FindById(string uniqueId)
        {
            foreach (BaseTreeNode node in this)
            {
                if (string.Equals(node.UniqueId, uniqueId))
                    return node;

                BaseTreeNode child = node.Children.FindById(uniqueId);
                if (child != null)
                    return child;
            }
            return null;
        }

        #region serialization and delta

        /// <summary>
        /// For internal use. Gets whether the collection contains any items.
        /// </summary>
        [Browsable(false)]
        public bool IsDirty
        {
            // True whenever the collection has any nodes, so a non-empty tree is always sent in
            // full.
            get { return Count > 0; }
        }


        /// <summary>
        /// For internal use. Serializes the collection of items as JSON in its entirety.
        /// Writes a start and end array markers <code>[</code> and <code>]</code>.
        /// </summary>
        /// <param name="jw">The JSON writer to use for serialization.</param>
        public void Serialize(JsonWriter jw)
        {
            this.SerializeArray(jw);
        }

        /// <summary>
        /// For internal use. Serializes only the contents of the collection of items as JSON.
        /// Does not write start and end markers.
        /// </summary>
        /// <param name="jw">The JSON writer to use for serialization.</param>
        public void SerializeContents(JsonWriter jw)
        {
            foreach (BaseTreeNode item in this)
            {
                item.Serialize(jw);
            }
        }

        public void Deserialize(IJsonReader jr)
        {
            this.DeserializeArray(jr);
        }

        /// <summary>
        /// Builds one node from a JSON object. The "Y" type field must come before the node's other
        /// fields, or those fields are skipped because no node exists yet.
        /// </summary>
        public void DeserializeContent(IJsonReader jr, string propShortName)
        {
            BaseTreeNode node = null;
            jr.DeserializeObject((propName, j) =>
                {
                    if (propName.Equals("Y"))
                    {
                        // The number arrives as a long, so it is unboxed before being cast to the
                        // enum.
                        switch ((TreeNodeType)(int)(long)jr.Value)
                        {
                            case TreeNodeType.CheckBox: node = new CheckBoxNode(); break;
                            case TreeNodeType.Expansion: node = new ExpansionNode(); break;
                            case TreeNodeType.HyperLink: node = new HyperLinkNode(); break;
                            case TreeNodeType.Selection: node = new SelectionNode(); break;
                            case TreeNodeType.Template: node = new TemplateNode(); break;
                        }
                    }

                    if (node != null)
                        node.DeserializeContent(j, propName);
                }
                );
            // Adds null when no "Y" was read or the type is not one of these five.
            this.Add(node);
        }

        #endregion
    }
}
