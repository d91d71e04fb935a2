/*
 * Base for list controls whose value is a single string, built on ListControlCommon for binding,
 * options, includes and rendering. The constructor places an owned ListItemCollection in
 * ViewState, and Items reads it back from there. FirstItems and CategoryFirstItems are plain
 * fields filled from markup or code. RenderItemGroup writes a group's label and then brackets its
 * children with a tag opened by the subclass's RenderItemGroupBeginTag. Subclasses supply that tag
 * and RenderItemOption.
 */
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
namespace TELLAVEL.Turbo.Controls
{
    [ParseChildren(true)]
    [PersistChildren(false)]
    public abstract class BaseComplexListControl : BaseComplexValueControl<string>, IListControl, ISubComponent<IListControl>
    {
        public BaseComplexListControl()
        {
            // The collection's Owner is set to this control before it is stored, so the collection
            // can reach its list control through ISubComponent; Items later reads the same
            // instance through GetProperty("Items").
            var items = new ListItemCollection();
            (items as IAddedSubComponent<ISubComponent<IListControl>>).Owner = this;
            ViewState["Items"] = items;
        }

        public override Properties ClientProperties { get { return _clientProperties; } }
        /// <summary>
        /// Builds on BaseValueDisplayControl's client property definitions and adds the shared list
        /// properties; ComboBox in turn chains its own definitions from this field.
        /// </summary>
        protected static Properties _clientProperties = Define(BaseValueDisplayControl._clientProperties,
            ListControlCommon.Properties
        );

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ListItemCollection Items { get { return GetProperty<ListItemCollection>("Items"); } }
        /// <summary>
        /// Computed by ListControlCommon.GetOptions on every access, not cached.
        /// </summary>
        public ListItem[] Options { get { return ListControlCommon.GetOptions(this); } }
        public string ItemCssClass { get { return GetProperty<string>("ItemCssClass"); } set { ViewState["ItemCssClass"] = value; } }
        public string GroupCssClass { get { return GetProperty<string>("GroupCssClass"); } set { ViewState["GroupCssClass"] = value; } }
        
        /// <summary>
        /// Held in a field, not in ViewState, so it holds only the items added during the current
        /// request, from markup or code.
        /// </summary>
        private List<ListItem> _firstItems = new List<ListItem>();
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<ListItem> FirstItems { get { return _firstItems; } }

        private List<ListItem> _categoryFirstItems = new List<ListItem>();
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<ListItem> CategoryFirstItems { get { return _categoryFirstItems; } }

        /// <summary>
        /// Passes this control and the value, text and category field names on to
        /// ListControlCommon.DataBind.
        /// </summary>
        public void DataBind(object dataSource, string valueField, string textField, string categoryField)
        {
            ListControlCommon.DataBind(this, dataSource, valueField, textField, categoryField);
        }

        /// <summary>
        /// Virtual so a subclass can change how the leading items are added; the default defers to
        /// ListControlCommon.
        /// </summary>
        public virtual void AddFirstItems()
        {
            ListControlCommon.AddFirstItems(this);
        }

        /// <summary>
        /// Value is already a string, so it serves directly as the serialized form, with no
        /// conversion either way.
        /// </summary>
        protected internal override string SerializedValue { get { return Value; } set { Value = value; } }

        /// <summary>
        /// The control is its own owner, which ends the owner chain that the Items collection walks
        /// up.
        /// </summary>
        IListControl ISubComponent<IListControl>.Owner { get { return this; } }

        protected internal override void RegisterIncludes(IncludeCollection includes)
        {
            base.RegisterIncludes(includes);
            // Base includes come first, then the shared list includes, then this class's own
            // script, so its script follows what it is registered after.
            ListControlCommon.RegisterIncludes(this, includes);

            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.ListControl.BaseComplexListControl.js", typeof(BaseComplexListControl)));
        }
        protected override void RenderContents(HtmlTextWriter writer)
        {
            ListControlCommon.RenderContents(this, writer);
        }
        /// <summary>
        /// The group text is HTML-encoded inside a label; the final RenderEndTag closes the tag
        /// opened by RenderItemGroupBeginTag, so that method must open exactly one tag.
        /// </summary>
        public void RenderItemGroup(HtmlTextWriter writer, ListItem item)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Label);
            writer.Write(HttpUtility.HtmlEncode(item.Text));
            writer.RenderEndTag();

            // Begin List Group
            RenderItemGroupBeginTag(writer, item);
            // Add List Group Items
            ListControlCommon.RenderItemGroupChildren(this, writer, item);
            // End List Group
            writer.RenderEndTag();
        }
        /// <summary>
        /// Must open exactly one element with RenderBeginTag; RenderItemGroup closes it after the
        /// group's children are written.
        /// </summary>
        protected abstract void RenderItemGroupBeginTag(HtmlTextWriter writer, ListItem item);
        /// <summary>
        /// Writes one option; ComboBox, for example, renders each option as a div that carries the
        /// item's value and text.
        /// </summary>
        public abstract void RenderItemOption(HtmlTextWriter writer, ListItem item);
    }
}
