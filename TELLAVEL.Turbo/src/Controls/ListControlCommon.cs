/*
 * Data binding and rendering shared by list controls. DataBind rebuilds Items from a data source:
 * first the control's FirstItems, then one item per record, with records that have a category
 * collected under a group item per category. Rendering walks the item tree, drawing items with
 * children as groups and the rest as options, and GetOptions flattens it to the leaf items. Also
 * holds the client property definitions and script includes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using System.Linq;
using TELLAVEL.DotNetUtils;

namespace TELLAVEL.Turbo.Controls
{
    public static class ListControlCommon
    {
        public static void DataBind(IListControl baseListControl, object dataSource, string valueField, string textField, string categoryField)
        {
            IEnumerable data;
            // IListSource is checked first so sources such as DataTable bind through their list;
            // anything else, including null, throws ArgumentException.
            if (dataSource is IListSource)
            {
                data = ((IListSource)dataSource).GetList();
            }
            else if (dataSource is IEnumerable)
            {
                data = (IEnumerable)dataSource;
            }
            else
            {
                throw new ArgumentException("DataSource needs to be an IEnumerable or an IListSource (such as DataTable).", "dataSource");
            }

            // 0. Clear
            baseListControl.Items.Clear();


            // 1. First Items 
            baseListControl.AddFirstItems();


            // 2. Data
            var menu = new Dictionary<string, ListItem>();
            foreach (object o in data)
            {
                // No category field, or a null value for it, yields "" and the item goes to the
                // top level.
                string category = string.IsNullOrEmpty(categoryField) ? "" : (o.Eval(categoryField) ?? "").ToString();
                ListItem item = new ListItem()
                {
                    Value = (o.Eval(valueField) ?? o).ToString(),
                    Text = (o.Eval(textField) ?? o).ToString()
                };

                if (string.IsNullOrEmpty(category))
                {
                    baseListControl.Items.Add(item);
                }
                else
                {
                    // The first record of a category creates its group with CategoryFirstItems at
                    // its head, appended in order of first appearance; keys are case-sensitive,
                    // e.g. rows A:x, B:y, A:z, a:w give groups A[x,z], B[y], a[w].
                    if (menu.ContainsKey(category) == false)
                    {
                        var c = new ListItem()
                        {
                            Text = category
                        };

                        foreach (ListItem firstItem in baseListControl.CategoryFirstItems)
                        {
                            c.Items.Add(firstItem);
                        }

                        menu[category] = c;
                        baseListControl.Items.Add(c);
                    }

                    menu[category].Items.Add(item);
                }
            }
        }

        public static void RenderContents(IListControl baseListControl, HtmlTextWriter writer)
        {
            foreach (ListItem item in baseListControl.Items)
            {
                RenderItem(baseListControl, writer, item);
            }
        }

        public static void RenderItem(IListControl baseListControl, HtmlTextWriter writer, ListItem item)
        {
            // Hidden items are skipped along with all their children.
            if (item.Visible == false)
            {
                return;
            }

            // Attributes are queued before the group or option tag is opened so they land on it.
            AddItemAttributes(baseListControl, writer, item);

            // Items with children render as groups, whose children come back through
            // RenderItemGroupChildren, so nesting can go to any depth.
            if (item.Items.Count > 0)
            {
                baseListControl.RenderItemGroup(writer, item);
            }
            else
            {
                baseListControl.RenderItemOption(writer, item);
            }
        }

        public static void AddItemAttributes(IListControl baseListControl, HtmlTextWriter writer, ListItem item)
        {
            if (item.Enabled == false)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            }

            // Only a null CssClass takes the control default, and the default is written back onto
            // the item; an empty string is kept.
            if (item.CssClass == null)
            {
                if (item.Items.Count == 0)
                {
                    item.CssClass = baseListControl.ItemCssClass;
                }
                else
                {
                    item.CssClass = baseListControl.GroupCssClass;
                }
            }

            item.Attributes.AddAttributes(writer);
        }

        public static void RenderItemGroupChildren(IListControl baseListControl, HtmlTextWriter writer, ListItem group)
        {
            foreach (ListItem item in group.Items)
            {
                RenderItem(baseListControl, writer, item);
            }
        }

        public static ListItem[] GetOptions(IListControl baseListControl)
        {
            var res = new List<ListItem>();
            foreach (ListItem item in baseListControl.Items)
            {
                Options_AddItemRecursive(res, item);
            }

            return res.ToArray();
        }

        /// <summary>
        /// Depth-first, collecting only items without children, e.g. [a, G[b, c], d] gives a, b, c,
        /// d; a group with no children counts as a leaf.
        /// </summary>
        private static void Options_AddItemRecursive(List<ListItem> res, ListItem item)
        {
            if (item.Items.Count == 0)
            {
                res.Add(item);
            }
            else
            {
                foreach (ListItem subitem in item.Items)
                {
                    Options_AddItemRecursive(res, subitem);
                }
            }
        }

        /// <summary>
        /// Each FirstItems entry is added as a new ListItem built from it.
        /// </summary>
        public static void AddFirstItems(IListControl baseListControl)
        {
            foreach (ListItem item in baseListControl.FirstItems)
            {
                baseListControl.Items.Add(new ListItem(item));
            }
        }

        #region Client Code

        /// <summary>
        /// Items (short name "It", marked as HTML), ItemCssClass ("IC") and GroupCssClass ("GC"),
        /// all defaulting to null.
        /// </summary>
        public static readonly BasePropertyDefinition[] Properties = new BasePropertyDefinition[] {
                                      new ListJsonPropertyDefinition<ListItemCollection>("Items", "It", null){IsHTML=true}
                                        ,new PropertyDefinition<String>("ItemCssClass","IC",null)
                                        ,new PropertyDefinition<String>("GroupCssClass","GC",null)
                                    };

        public static void RegisterIncludes(TControl listControl, IncludeCollection includes)
        {
            includes.Add(Script.Element_PerformRecursive);
            includes.Add(Script.Element_ClearChildNodes);
            includes.Add(Script.ListItem);
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.ListControl.BaseListControl.js", typeof(BaseCommandControl)));
        }

        #endregion
    }
}
