using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using TELLAVEL.Web.Utils;
using System.ComponentModel;

namespace TELLAVEL.Turbo.Controls
{
    /// <summary>
    /// Base class for listboxes and dropdown/multi/single types.
    /// </summary>
    [ParseChildren(true)]
    [PersistChildren(false)]
    public abstract class BaseListControl : BaseFieldControl<string>, IListControl
    {
        /// <summary>
        /// The client property set extends the value display control's set with the shared list
        /// control definitions, so list controls expose both to script.
        /// </summary>
        protected static Properties _clientProperties = TControl.Define(BaseValueDisplayControl._clientProperties, ListControlCommon.Properties);

        /// <summary>
        /// These lists are plain fields, not ViewState, so their contents come only from markup or
        /// code on each request.
        /// </summary>
        private List<ListItem> _categoryFirstItems = new List<ListItem>();
        private List<ListItem> _firstItems = new List<ListItem>();

        /// <summary>
        /// Constructor. Sets the tag for the control.
        /// </summary>
        public BaseListControl()
        {
            //Protected set on Tag type
            Tag = HtmlTextWriterTag.Select;

            // The items collection is created here and stored in ViewState so that the Items
            // getter, which reads through GetProperty, always finds an owned collection.
            ListItemCollection items = new ListItemCollection();
            ((IAddedSubComponent<ISubComponent<IListControl>>)items).Owner = this;
            // Storing the collection under "Items" is what the Items property reads back; renaming
            // one key without the other breaks it.
            ViewState["Items"] = items;
        }

        /// <summary>
        /// Binding, first-item insertion and option building are shared with the other list control
        /// kinds through ListControlCommon.
        /// </summary>
        public void DataBind(object dataSource, string valueField, string textField, string categoryField)
        {
            ListControlCommon.DataBind(this, dataSource, valueField, textField, categoryField);
        }

        /// <summary>
        /// Adds the FirstItems to the page.
        /// </summary>
        public virtual void AddFirstItems()
        {
            ListControlCommon.AddFirstItems(this);
        }

        /// <summary>
        /// Defines the client link properties for the control.
        /// </summary>
        public override Properties ClientProperties
        {
            get { return _clientProperties; }
        }

        /// <summary>
        /// Gets the items collection.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Category("Behavior")]
        public ListItemCollection Items
        {
            get { return GetProperty<ListItemCollection>("Items"); }
        }

        /// <summary>
        /// Options is computed on every read from the items and first items, so it is hidden from
        /// the designer.
        /// </summary>
        [Browsable(false)]
        public ListItem[] Options
        {
            get { return ListControlCommon.GetOptions(this); }
        }

        /// <summary>
        /// Gets/Sets the CSS class of regular list items.
        /// </summary>
        [DefaultValue("")]
        [Category("Appearance")]
        public string ItemCssClass
        {
            get { return GetProperty<string>("ItemCssClass"); }
            set { ViewState["ItemCssClass"] = value; }
        }

        /// <summary>
        /// Gets/Sets the CSS class of the group list items.
        /// </summary>
        [DefaultValue("")]
        [Category("Appearance")]
        public string GroupCssClass
        {
            get { return GetProperty<string>("GroupCssClass"); }
            set { ViewState["GroupCssClass"] = value; }
        }

        /// <summary>
        /// Items that will be inserted to the top of this control's item list.
        /// </summary>
        [Category("Behavior")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<ListItem> FirstItems
        {
            get { return _firstItems; }
        }

        /// <summary>
        /// Items that will be inserted to the top of this control's item list, when the category is empty.
        /// </summary>
        [Category("Behavior")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<ListItem> CategoryFirstItems
        {
            get { return _categoryFirstItems; }
        }

        /// <summary>
        /// Explicit implementation so that the collection's owner chain ends at this control.
        /// </summary>
        IListControl ISubComponent<IListControl>.Owner { get { return this; } }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
        }

        /// <summary>
        /// Called to register all the javascripts.
        /// </summary>
        /// <param name="includes">Includes File</param>
        protected internal override void RegisterIncludes(IncludeCollection includes)
        {
            base.RegisterIncludes(includes);

            ListControlCommon.RegisterIncludes(this, includes);

            //Required for the scripts
            includes.Add(Script.StringBuilder);
            // The select script depends on these helpers, so they are registered before it.
            includes.Add(Script.RegExp_Matches);
            includes.Add(Script.Array_IndexWhere);

            //Need to register an additional javascript for the view modes
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Simple.SelectControl.js", typeof(BaseCommandControl)));
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            ListControlCommon.RenderContents(this, writer);
        }

        /// <summary>
        /// Groups render as optgroup elements labelled with the group text; their children are
        /// rendered by the shared helper between the begin and end tags.
        /// </summary>
        public void RenderItemGroup(HtmlTextWriter writer, ListItem group)
        {
            writer.AddAttribute("label", group.Text);
            writer.RenderBeginTag("optgroup");

            ListControlCommon.RenderItemGroupChildren(this, writer, group);

            writer.RenderEndTag();
        }

        /// <summary>
        /// An option is marked selected only when its value matches the control's Value exactly and
        /// case-sensitively; a null Value and a null item value also match.
        /// </summary>
        public virtual void RenderItemOption(HtmlTextWriter writer, ListItem item)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Value, item.Value);
            if (string.Equals(Value, item.Value))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
            }
            writer.RenderBeginTag(HtmlTextWriterTag.Option);
            // Item text is HTML-encoded, so markup in it shows as text.
            writer.Write(HttpUtility.HtmlEncode(item.Text));
            writer.RenderEndTag();
        }
    }

    #region BaseSingleValueListControl
    /// <summary>
    /// Implementation of a the base class for ListBox and DropDownList controls.
    /// </summary>
    public abstract class BaseSingleValueListControl : BaseListControl, ISingleValueListControl
    {
        /// <summary>
        /// Gets/sets the selected item in this ListControl.
        /// </summary>
        [Browsable(false)]
        public ListItem SelectedItem
        {
            // Selection logic lives in SingleValueListControlCommon so that list boxes and
            // drop-downs share one implementation.
            get { return SingleValueListControlCommon.get_SelectedItem(this); }
            set { SingleValueListControlCommon.set_SelectedItem(this, value); }
        }

        /// <summary>
        /// Gets / sets the selected index in this control.
        /// Used in scripting, default databinding, etc.
        /// </summary>
        [Category("Data")]
        public int SelectedIndex
        {
            get { return SingleValueListControlCommon.get_SelectedIndex(this); }
            set { SingleValueListControlCommon.set_SelectedIndex(this, value); }
        }
    }
    #endregion
}
