/*
 * Holds one node of a server-rendered tree and its child nodes. `Render` writes nested divs in a
 * fixed order: node, image, contents, load link, then the child list. Children render recursively,
 * one level deeper, each with a position that picks its CSS class. The same properties are written
 * to JSON under one-letter names and read back from them. Subclasses supply the node type and the
 * main contents.
 */
namespace TELLAVEL.Turbo.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Web.UI;
    using TELLAVEL.Turbo.Design;
    using TELLAVEL.Web.Utils;
    using TELLAVEL.JSON;

    [ParseChildren(true, "Children")]
    public abstract class BaseTreeNode : IJsonCompatible
    {
        /// <summary>
        /// Created with the node and never replaced, so `Children` is never null, and deserializing
        /// clears this instance rather than swapping it.
        /// </summary>
        private TreeNodeCollection _children = new TreeNodeCollection();

        public BaseTreeNode()
        {
        }

        [NotifyParentProperty(true)]
        [PersistenceMode(PersistenceMode.InnerDefaultProperty)]
        [Editor(typeof(TreeNodeCollectionEditor), typeof(UITypeEditor))]
        public TreeNodeCollection Children
        {
            get { return _children; }
        }

        /// <summary>
        /// A child count that can be reported without holding the children. The image and
        /// serialization treat a positive value like loaded children when `Children` is empty.
        /// </summary>
        [NotifyParentProperty(true)]
        [DefaultValue(0)]
        public int NumChildren { get; set; }

        [NotifyParentProperty(true)]
        [DefaultValue((string)null)]
        public string UniqueId { get; set; }

        [NotifyParentProperty(true)]
        [DefaultValue(false)]
        public bool Expanded { get; set; }

        /// <summary>
        /// Serialized as "Y" but not read back by `DeserializeContent`, because each subclass fixes
        /// its own type.
        /// </summary>
        protected abstract TreeNodeType Type { get; }

        #region Render method

        /// <summary>
        /// The order matters because `HtmlTextWriter` closes the most recently opened tag.
        /// `RenderEndTag` here closes the node div opened by `RenderBeginTag`, after the content,
        /// load and child-list divs have each closed themselves.
        /// </summary>
        protected internal virtual void Render(TreeView owner, TreeNodePosition position, int level, HtmlTextWriter writer)
        {
            RenderBeginTag(owner, position, writer);
            RenderImage(owner, position, writer);
            RenderContents(owner, position, level, writer);
            RenderLoadChildren(owner, writer);
            RenderChildren(owner, position, level, writer);
            RenderEndTag(writer);
        }

        protected virtual void RenderBeginTag(TreeView owner, TreeNodePosition position, HtmlTextWriter writer)
        {
            string className = "tv_node ";
            // Positions that aren't listed, such as `SubFirst` and `SubRegular`, keep just
            // "tv_node " with its trailing space.
            switch(position)
            {
                case TreeNodePosition.RootFirst:
                    className += "first";
                    break;

                case TreeNodePosition.RootLast:
                case TreeNodePosition.SubLast:
                case TreeNodePosition.SubOnly:
                    className += "last";
                    break;

                case TreeNodePosition.RootOnly:
                    className += "only";
                    break;
            }

            writer.AddAttribute(HtmlTextWriterAttribute.Class, className);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
        }

        protected virtual void RenderImage(TreeView owner, TreeNodePosition position, HtmlTextWriter writer)
        {
            string imgName = "leaf";
            // For example, a node with no loaded children but `NumChildren` = 5 and `Expanded`
            // false gets `node_collapsed.png`. Only when both counts are zero does it get
            // `node_leaf.png`.
            if(Children.Count > 0 || NumChildren > 0)
            {
                if(Expanded)
                {
                    imgName = "expanded";
                }
                else
                {
                    imgName = "collapsed";
                }
            }

            // The resource name is built from the chosen word, so each of leaf, expanded and
            // collapsed needs a matching embedded `node_*.png` in this assembly.
            imgName = owner.Page.ClientScript.GetWebResourceUrl(typeof(BaseTreeNode), "TELLAVEL.Turbo.Res.Img.TreeView.node_" + imgName + ".png");
            writer.AddAttribute(HtmlTextWriterAttribute.Src, imgName);
            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.RenderEndTag();
        }

        protected virtual void RenderEndTag(HtmlTextWriter writer)
        {
            writer.RenderEndTag();
        }

        protected virtual void RenderContents(TreeView owner, TreeNodePosition position, int level, HtmlTextWriter writer)
        {
            RenderContentsBeginTag(owner, position, writer);
            RenderContentsMain(owner, position, level, writer);
            RenderContentsEndTag(owner, position, writer);
        }

        protected virtual void RenderContentsBeginTag(TreeView owner, TreeNodePosition position, HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "content");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
        }

        protected abstract void RenderContentsMain(TreeView owner, TreeNodePosition position, int level, HtmlTextWriter writer);

        protected virtual void RenderContentsEndTag(TreeView owner, TreeNodePosition position, HtmlTextWriter writer)
        {
            writer.RenderEndTag();
        }

        protected virtual void RenderChildren(TreeView owner, TreeNodePosition position, int level, HtmlTextWriter writer)
        {
            RenderChildrenBeginTag(owner, position, writer);
            RenderChildrenMain(owner, position, level, writer);
            RenderChildrenEndTag(owner, position, writer);
        }

        protected virtual void RenderChildrenBeginTag(TreeView owner, TreeNodePosition position, HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "tv_list");

            // A collapsed node still writes its whole child list, hidden by an inline
            // `display:none`.
            if (!Expanded)
            {
                writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            }

            writer.RenderBeginTag(HtmlTextWriterTag.Div);
        }

        protected virtual void RenderChildrenMain(TreeView owner, TreeNodePosition position, int level, HtmlTextWriter writer)
        {
            // Positions are worked out per index. With three children the results are `SubFirst`,
            // `SubRegular` and `SubLast`. With one child, `SubOnly` wins over the first-index
            // test.
            for(int i = 0; i < Children.Count; i++)
            {
                TreeNodePosition pos = TreeNodePosition.SubRegular;
                if(Children.Count == 1)
                {
                    pos = TreeNodePosition.SubOnly;
                }
                else if(i == 0)
                {
                    pos = TreeNodePosition.SubFirst;
                }
                else if(i == Children.Count - 1)
                {
                    pos = TreeNodePosition.SubLast;
                }

                Children[i].Render(owner, pos, level + 1, writer);
            }
        }

        private void RenderChildrenEndTag(TreeView owner, TreeNodePosition position, HtmlTextWriter writer)
        {
            writer.RenderEndTag();
        }

        /// <summary>
        /// Written for every node regardless of its child counts, between the contents and the
        /// child list, as a div holding a link with an empty href.
        /// </summary>
        private void RenderLoadChildren(TreeView owner, HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "load_children");
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.AddAttribute(HtmlTextWriterAttribute.Href, "");
            writer.RenderBeginTag(HtmlTextWriterTag.A);
            writer.WriteEncodedText("More ...");
            writer.RenderEndTag();
            writer.RenderEndTag();
        }

        #endregion Render method

        #region Serialization

        /// <summary>
        /// Always true, so every node counts as changed.
        /// </summary>
        public bool IsDirty
        {
            get { return true; }
        }

        public void Serialize(JsonWriter jw)
        {
            this.SerializeObject(jw);
        }

        public virtual void SerializeContents(JsonWriter jw)
        {
            // The type is always written. Loaded children ("C") take precedence over the count
            // ("N"), so the count goes out only when `Children` is empty. "E" is written only when
            // the node is expanded, and "I" only when the id is non-empty; readers must default
            // missing values.
            jw.PropertyName("Y"); jw.Value((object)Type);
            // Each child writes itself through `Serialize`, so the nested array repeats this same
            // layout at every depth.
            if (Children.Count > 0)
            {
                jw.PropertyName("C");
                jw.StartArray();
                foreach (BaseTreeNode child in Children)
                {
                    child.Serialize(jw);
                }
                jw.EndArray();
            }
            else if (NumChildren > 0)
            {
                jw.PropertyName("N"); jw.Value((long)NumChildren);
            }
            // Because false is never written, reading into a node already expanded leaves it
            // expanded.
            if (Expanded)
            {
                jw.PropertyName("E"); jw.Value(Expanded);
            }
            if (!string.IsNullOrEmpty(UniqueId))
            {
                jw.PropertyName("I"); jw.Value(UniqueId, false, null);
            }
        }

        public void Deserialize(IJsonReader jr)
        {
            this.DeserializeObject(jr);
        }

        public virtual void DeserializeContent(IJsonReader jr, string propShortName)
        {
            switch (propShortName)
            {
                // Clearing first keeps a second read from appending to earlier children.
                case "C":
                    Children.Clear();
                    Children.Deserialize(jr);
                    break;

                case "N":
                    // The reader yields a boxed long. Unboxing straight to int would throw, so it
                    // is unboxed as long and then narrowed.
                    NumChildren = (int)(long)jr.Value;
                    break;

                case "E":
                    Expanded = (bool)jr.Value;
                    break;

                case "I":
                    UniqueId = (string)jr.Value;
                    break;
            }
        }
        #endregion Serialization
    }
}
