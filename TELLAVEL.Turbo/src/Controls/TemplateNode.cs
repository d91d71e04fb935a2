/*
 * Tree node whose content is rendered from a NodeTemplate of the owning TreeView. A non-empty
 * TemplateId selects the template directly. Otherwise each template mapping is asked for a
 * template at this node's level, and the one with the highest Weight is used. If Value is set, it
 * is bound into the template container before rendering.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using TELLAVEL.Web.Utils;

namespace TELLAVEL.Turbo.Controls
{
    public class TemplateNode : BaseTreeNode
    {
        #region Construction and initialization

        public TemplateNode()
            : base()
        {
            this.TemplateId = "";
        }

        #endregion

        #region Public properties

        [NotifyParentProperty(true)]
        [System.ComponentModel.DefaultValue("")]
        public string TemplateId { get; set; }

        [NotifyParentProperty(true)]
        public object Value { get; set; }

        #endregion

        #region Overriden properties

        protected override TreeNodeType Type { get { return TreeNodeType.Template; } }

        #endregion

        #region Rendering

        protected override void RenderContentsMain(TreeView owner, TreeNodePosition position, int level, System.Web.UI.HtmlTextWriter writer)
        {
            NodeTemplate template = null;
            // An explicit TemplateId never falls back to the mappings; if GetTemplateById returns
            // null, nothing is rendered.
            if (!string.IsNullOrEmpty(TemplateId))
                template = owner.GetTemplateById(TemplateId);
            else
            {
                var templates = new List<Tuple<NodeTemplate, int>>();
                foreach (var mapping in owner.TemplateMappings)
                {
                    NodeTemplate r_template = mapping.GetTemplate(owner, level);
                    if (r_template != null)
                        templates.Add(new Tuple<NodeTemplate, int>(r_template, mapping.Weight));
                }
                if (templates.Count > 0)
                {
                    // Sorts by weight in descending order, so weights 1, 5 and 3 put the weight-5
                    // template first. List.Sort is not stable, so the winner among equal weights
                    // is not fixed.
                    templates.Sort(delegate(Tuple<NodeTemplate, int> wt1, Tuple<NodeTemplate, int> wt2)
                    {
                        return wt2.Item2.CompareTo(wt1.Item2);
                    });
                    template = templates[0].Item1;
                }
            }

            if (template != null)
            {
                if (Value != null)
                    template.Container.BindDataEntry(Value);
                // Each render takes a new id from GetNextTemplateNodeId.
                template.Render(writer, owner.GetNextTemplateNodeId());
            }
        }

        #endregion

        #region JSON

        public override void SerializeContents(JSON.JsonWriter jw)
        {
            base.SerializeContents(jw);

            // "T" is written only when TemplateId is non-empty.
            if (!string.IsNullOrEmpty(TemplateId))
            {
                jw.PropertyName("T");
                jw.Value(TemplateId);
            }
        }

        #endregion
    }
}
