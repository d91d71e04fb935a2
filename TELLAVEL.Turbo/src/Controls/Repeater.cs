/*
 * Server control that displays a list of entries through view and edit item templates placed
 * between a header and a footer, with paging, sorting and filtering that query-string parameters
 * and client script can both drive. The constructor builds a fixed child tree. OnInit then parses
 * markup, prepares the templates, fills in the JSON names of fields, builds the sort table (Sorts
 * plus two lookup dictionaries) and hooks Page.Load. On load, query parameters are read into
 * PageIndex, SortExpression, SortDirection and Filters, and the pager and sorter hrefs are then
 * built from those values. Posted client events arrive in RaiseEvent as JSON and become typed
 * event args, while LoadEntries supplies entries on demand, and rendering emits an init script
 * that passes fields, sorts and URL parameter names to the client.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using TELLAVEL.DotNetUtils;
using TELLAVEL.JSON;
using TELLAVEL.Web.Utils;
using TELLAVEL.Win.Utils.Design;
using TELLAVEL.Turbo.Design;
using Direction = TELLAVEL.DotNetUtils.SortDirection;
using System.Drawing;

namespace TELLAVEL.Turbo.Controls
{
    /// <summary>
    /// ParseChildren(true) makes inner markup map to properties such as Header, ViewItem, Fields
    /// and Sorts rather than to child controls. The control tree itself is built in code by the
    /// constructor.
    /// </summary>
    [ParseChildren(true), PersistChildren(false)]
    [Designer(typeof(RepeaterDesigner))]
    public class Repeater : BaseJsonValueControl<RepeaterValue>, INamingContainer
    {

        #region Public consts

        /// <summary>
        /// Each token is the matching placeholder name below wrapped in "##". Tokens are written
        /// into generated URLs where a value is filled in later, and GetSorterHref resolves the
        /// sort ones by placeholder name.
        /// </summary>
        public const string
            PageIndexToken = "##PageIndex##",
            SortExpressionToken = "##SortExpression##",
            SortDirectionToken = "##SortDirection##";

        #endregion

        #region Fields

        /// <summary>
        /// These names serve three purposes: they are the ViewState keys for the page and sort
        /// properties, they are the property names posted for LoadEntries, and they are the names
        /// GetSorterHref recognises.
        /// </summary>
        internal const string
            PageIndexPlaceHolder = "PageIndex",
            SortExpressionPlaceHolder = "SortExpression",
            SortDirectionPlaceHolder = "SortDirection";

        /// <summary>
        /// Matches the word ItemsContainer, case-insensitively, optionally followed by ="..." with
        /// any quoted text. Init_Template_Defaults writes this marker into the default header.
        /// </summary>
        internal static readonly Regex _rgxItemsContainer =
            new Regex(
                "ItemsContainer" + RegexHelper.ZeroOrOne(RegexHelper.Group("=\"[^\"]*\"")),
                RegexOptions.IgnoreCase
            );

        private PagerSettings _pager = new PagerSettings();

        /// <summary>
        /// These wrap the header and footer templates. Ctor_Templates adds their Container controls
        /// to this control's children.
        /// </summary>
        private SingleInstanceTemplate _header, _footer;
        /// <summary>
        /// These wrap the item templates. Their containers are added after the bottom pager, so
        /// they come last in the child order.
        /// </summary>
        private MultipleInstanceTemplate _viewItem, _editItem;

        /// <summary>
        /// This child sits between the header and footer containers. It is created through the
        /// overridable CreateRenderedItemsContainer.
        /// </summary>
        private RepeaterRenderedItemsContainer _renderedItemsContainer;

        /// <summary>
        /// The field initialiser bypasses the Value setter, so Ctor_Props sets the owner link by
        /// hand.
        /// </summary>
        private RepeaterValue _value = new RepeaterValue();

        private List<string> _dataFieldsToRender = new List<string>();
        /// <summary>
        /// This is the tree of object-property/JSON-property pairs declared in markup.
        /// Init_DataFields, Init_ShortProps, Init_Sorts and the init script all walk it.
        /// </summary>
        private List<PropertyPair> _fields = new List<PropertyPair>();

        /// <summary>
        /// Created in Ctor_Props with this control as owner. It is filled from markup and, when
        /// AutoPopulateSorts is on, from leaf Fields.
        /// </summary>
        private ControlCollection<SortPair> _sorts;

        /// <summary>
        /// Maps each SortPair's UrlName to the pair. Filled only by Init_Sorts_Dictionaries, so
        /// lookups before OnInit find nothing.
        /// </summary>
        private Dictionary<string, SortPair> _sortsByUrlNames = new Dictionary<string, SortPair>();
        /// <summary>
        /// Maps each SortPair's Expression to the pair. It is filled at the same time as the map
        /// above, and a duplicate key keeps the last pair.
        /// </summary>
        private Dictionary<string, SortPair> _sortsByExpressions = new Dictionary<string, SortPair>();

        /// <summary>
        /// URL template with sort tokens, built by DoConstructHrefs_Sorting. It stays null when
        /// SortExpressionUrlParam is empty.
        /// </summary>
        private string _sorterHref;

        #endregion

        #region Constructor

        /// <summary>
        /// Properties are set first and the child tree is built second. Each call sets defaults
        /// that later stages read.
        /// </summary>
        public Repeater()
        {
            this.Ctor_Props();
            this.Ctor_Templates();
        }

        private void Ctor_Props()
        {

            // Rendering on the server is the default; markup can still override it because
            // attribute values are applied after construction.
            this.EnableServerRender = true;

            // Pager has no setter, so its settings object is placed in ViewState here, under the
            // same key its client property definition uses.
            this.ViewState["Pager"] = new PagerSettings();

            // RepeaterValue keeps a back reference to its repeater. The Value setter
            // re-establishes it whenever the value is replaced.
            this._value._owner = this;

            this._sorts = new ControlCollection<SortPair>(this);
            // An empty URL parameter name turns that feature off. Every use of these names checks
            // string.IsNullOrEmpty first.
            this.PageUrlParam = string.Empty;
            this.SortExpressionUrlParam = string.Empty;
            this.SortDirectionUrlParam = string.Empty;
            this.FiltersUrlParam = string.Empty;
            this.FiltersUrlParamNameValueSeparator = ":";
            this.FiltersUrlParamFilterPairsSeparator = ";";

            // With this on, Init_Sorts adds a sort for every leaf field and gives each sort
            // without a UrlName a generated one.
            this.AutoPopulateSorts = true;

            // This controls only whether the client init script receives the URL parameter names;
            // see RenderInitScriptInternal_UrlParams.
            this.ClientSideHashNavigation = true;

        }

        /// <summary>
        /// The order of Controls.Add below is the order in which the children render: top pager,
        /// header, rendered items, footer, bottom pager, then the view and edit template
        /// containers.
        /// </summary>
        private void Ctor_Templates()
        {

            this._header = new SingleInstanceTemplate("Header");
            this._footer = new SingleInstanceTemplate("Footer");

            this._viewItem = new MultipleInstanceTemplate("ViewItem");
            this._editItem = new MultipleInstanceTemplate("EditItem");

            // This virtual call runs during the base constructor chain, so an override must not
            // rely on fields that a derived constructor sets.
            this._renderedItemsContainer = this.CreateRenderedItemsContainer();

            // The two pagers differ only in position, selector text and ID. "_PT" and "_PB" give
            // them distinct IDs within this naming container.
            this.Controls.Add(
                new RepeaterPagerContainer(this, ".pager.top", "_P_T", PagerPosition.Top)
                {
                    ID = "_PT",
                }
            );

            // The default header opens a div that the default footer closes, so the rendered items
            // container added next ends up inside that div.
            this.Controls.Add(this._header.Container);

            this.Controls.Add(this._renderedItemsContainer);

            this.Controls.Add(this._footer.Container);

            this.Controls.Add(
                new RepeaterPagerContainer(this, ".pager.bottom", "_P_B", PagerPosition.Bottom)
                {
                    ID = "_PB",
                }
            );

            // The template containers are part of the control tree too. Their init scripts are
            // written by RenderInitScriptInternal.
            this.Controls.Add(this._viewItem.Container);

            this.Controls.Add(this._editItem.Container);

        }

        #endregion

        #region Public/Internal methods

        /// <summary>
        /// Makes sure Value.Entries reaches range.End, asking LoadEntries handlers for any missing
        /// tail. Example: with Count 10, FirstIndex 0 and range 20..30, start is max(10, 20) = 20
        /// and count is 10. Ten nulls are then padded to bring Count to 20, the loaded entries are
        /// appended, and 20..Count is returned. The returned range ends at the new Count, so it can
        /// be shorter than the one requested.
        /// </summary>
        public IntRange EnsureEntriesLoaded(IntRange range)
        {

            // Nothing needs loading when the entries already held, offset by FirstIndex, cover
            // range.End; the range is then returned unchanged.
            if (this.Value.Entries.Count + this.Value.FirstIndex < range.End)
            {

                // Without a LoadEntries handler nothing is fetched, and the range below ends at
                // the existing Count.
                if (this.LoadEntries.Active)
                {

                    // Loading starts at whichever is later, the first missing entry or the start
                    // of the range, so entries already held are not requested again.
                    int
                        start = Math.Max(this.Value.Entries.Count, range.Start),
                        count = range.End - start;

                    var e = new RepeaterEntriesEventArgs(this, start, count);

                    this.LoadEntries.Raise(this, e);

                    // Pads with nulls up to range.Start so that the appended entries land at their
                    // own indices. This matters when the range starts beyond the entries held.
                    while (this.Value.Entries.Count < range.Start)
                    {
                        this.Value.Entries.Add(null);
                    }

                    // Whatever the handlers put into e.Entries is appended, whether or not it
                    // matches the requested count.
                    this.Value.Entries.AddRange(e.Entries);

                }

                return new IntRange(range.Start, this.Value.Entries.Count);

            }
            else
            {
                return range;
            }

        }

        /// <summary>
        /// The template receives a resolver that reads each property path from entry iEntry.
        /// BindItem is raised only after binding, so handlers see controls that already hold the
        /// entry's values.
        /// </summary>
        public virtual void BindDataToItem(MarkupTemplate template, IRepeaterEntries entries, int iEntry)
        {

            template.Bind(propertyPath  => entries.GetValue(iEntry, propertyPath));

            this.OnBindItem(new BindEventArgs(template.Container, entries[iEntry]));

        }

        /// <summary>
        /// Throws KeyNotFoundException when no sort with this expression was registered by
        /// Init_Sorts_Dictionaries.
        /// </summary>
        public SortPair GetSortByExpression(string sortExpression)
        {
            return this._sortsByExpressions[sortExpression];
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown URL name. Query-string processing relies on
        /// this for both sort and filter parameters.
        /// </summary>
        public SortPair GetSortByUrlName(string urlName)
        {
            return this._sortsByUrlNames[urlName];
        }

        /// <summary>
        /// Resolves the sort placeholders in _sorterHref for one sort, so it needs
        /// DoConstructHrefs_Sorting to have built that template. Clicking the current sort flips
        /// its direction; any other sort starts ascending.
        /// </summary>
        public string GetSorterHref(string sortExpression)
        {

            var tp = new TELLAVEL.DotNetUtils.TemplateParser();
            
            // The parser asks this handler for each placeholder name. The two sort names are
            // answered here and any other name is left unanswered.
            tp.ResolvePlaceholder += (s, e) =>
                {
                    switch (e.Placeholder)
                    {
                            
                        case SortExpressionPlaceHolder:
                            e.Result = this.GetSortByExpression(sortExpression).UrlName;
                            break;

                        case SortDirectionPlaceHolder:
                            // Example: if SortExpression is "Name" and the current direction is
                            // Ascending, the "Name" link carries the reversed direction, while
                            // every other link carries Ascending.
                            var newSortDirection =
                                (string.Equals(sortExpression, this.SortExpression)) ?
                                this.SortDirection.Reverse() :
                                Direction.Ascending;
                            // The direction goes into the URL as its integer value, matching the
                            // int.Parse cast in DoProcessUrl_SortDirection.
                            e.Result = ((int)newSortDirection).ToString();
                            break;
                            
                    }
                };

            return tp.Parse(this._sorterHref);

        }

        /// <summary>
        /// Builds a "return ..." client snippet so that the click handler returns the result of
        /// FireCommand("Sort", expression) on this control's client object. The expression passes
        /// through PrepareScript before being quoted.
        /// </summary>
        public string GetSorterScript(string sortExpression)
        {
            return "return $$(\"{0}\").FireCommand(\"Sort\", \"{1}\");".FormatWith(this.ClientID, this.TPage.PrepareScript(sortExpression));
        }

        /// <summary>
        /// The operator is written as its integer value and useUrl as lower-case "true" or "false",
        /// so both appear as script literals in the call.
        /// </summary>
        public string GetFilterScript(string expression, RepeaterFilterOperator @operator, bool useUrl)
        {
            return 
                "$$(\"{0}\")._txtFilter_ValueChanged(event, \"{1}\", {2}, {3});"
                .FormatWith(
                    this.ClientID, 
                    this.TPage.PrepareScript(expression), 
                    (int)@operator, 
                    useUrl.ToString().ToLower()
                );
        }

        /// <summary>
        /// Each URL parameter is read into its property first, and the hrefs are built afterwards
        /// so that they reflect the values just read.
        /// </summary>
        public void DoProcessUrl()
        {

            this.DoProcessUrl_Page();
            this.DoProcessUrl_SortExpression();
            this.DoProcessUrl_SortDirection();
            this.DoProcessUrl_Filters();
            // Href construction reads PageIndex, SortExpression and SortDirection, so it has to
            // run after the three reads above.
            this.DoConstructHrefs();

        }

        /// <summary>
        /// The pager href is built before the sorter hrefs; each starts again from the current
        /// request URL.
        /// </summary>
        public void DoConstructHrefs()
        {

            this.DoConstructHrefs_Pager();
            this.DoConstructHrefs_Sorting();

        }

        #endregion

        #region Public/Internal events

        /// <summary>
        /// A DualEvent raised from OnBindItem after each item is bound. Its arguments hold the item
        /// container and the entry.
        /// </summary>
        [Category("Events"), Editor(typeof(PropertyEditor), typeof(UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty)]
        public DualEvent<BindEventArgs> BindItem { get { return this.GetDualEvent<BindEventArgs>("BindItem"); } }

        [Category("Events"), Editor(typeof(PropertyEditor), typeof(UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty)]
        public ServerEvent<RepeaterCommandEventArgs> Command { get { return this.GetServerEvent<RepeaterCommandEventArgs>("Command"); } }

        [Category("Events"), Editor(typeof(PropertyEditor), typeof(UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ClientEvent ParseRenderedItems { get { return this.GetEvent<ClientEvent>("ParseRenderedItems"); } }

        [Category("Events"), Editor(typeof(PropertyEditor), typeof(UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty)]
        public ServerEvent<RepeaterItemEventArgs> ItemAdded { get { return this.GetServerEvent<RepeaterItemEventArgs>("ItemAdded"); } }

        [Category("Events"), Editor(typeof(PropertyEditor), typeof(UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty)]
        public ServerEvent<RepeaterItemEventArgs> ItemDeleted { get { return this.GetServerEvent<RepeaterItemEventArgs>("ItemDeleted"); } }

        [Category("Events"), Editor(typeof(PropertyEditor), typeof(UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty)]
        public ServerEvent<RepeaterItemEventArgs> ItemUpdated { get { return this.GetServerEvent<RepeaterItemEventArgs>("ItemUpdated"); } }

        [Category("Events"), Editor(typeof(PropertyEditor), typeof(UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ClientEvent GetArgumentByEntry { get { return this.GetEvent<ClientEvent>("GetArgumentByEntry"); } }

        /// <summary>
        /// Handlers add entries to the args' Entries. EnsureEntriesLoaded appends them, and on a
        /// posted LoadEntries they become the page's main result.
        /// </summary>
        [Category("Events"), Editor(typeof(PropertyEditor), typeof(UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty)]
        public ServerEvent<RepeaterEntriesEventArgs> LoadEntries { get { return this.GetServerEvent<RepeaterEntriesEventArgs>("LoadEntries"); } }

        /// <summary>
        /// These plain .NET events are raised through OnSerialize and OnDeserialize, which skip the
        /// call when there are no subscribers.
        /// </summary>
        public event EventHandler<SerializeEventArgs> Serialize;

        public event EventHandler<DeserializeEventArgs> Deserialize;

        /// <summary>
        /// GetEmptyEntry needs a handler on this event to supply a fresh entry object through the
        /// args' Entry.
        /// </summary>
        public event EventHandler<RepeaterItemEventArgs> CreateEntry;

        #endregion

        #region Protected/Internal methods

        /// <summary>
        /// Dispatches a posted client event by name, with argument as JSON text. The item and
        /// LoadEntries cases read it through the JsonReader, while unknown names go to the base
        /// class with the original string.
        /// </summary>
        public override void RaiseEvent(string name, string argument)
        {
            using (var reader = new StringReader(argument))
            {

                var jr = new JsonReader(reader);
                // The reader starts before the first token.
                jr.Read();

                switch (name)
                {

                    case "ItemAdded":
                    case "ItemUpdated":
                    case "ItemDeleted":

                        // Cloning the current entries collection gives a collection of the same
                        // kind. Clearing it then leaves only the posted item, which is read into
                        // index 0.
                        var cloned = (IRepeaterEntries)((ICloneable)this.Value.Entries).Clone();
                        cloned.Repeater = this;
                        // The clone is linked to this repeater before reading, so creating entries
                        // can go through this control, for example GetEmptyEntry.
                        cloned.Clear();

                        cloned.DeserializeContent(jr, null);

                        // Only the first deserialized entry is passed on; any further entries in
                        // the post are not used.
                        var e = new RepeaterItemEventArgs { Entry = cloned[0] };

                        switch (name)
                        {
                            case "ItemAdded": this.OnItemAdded(e); break;
                            case "ItemUpdated": this.OnItemUpdated(e); break;
                            case "ItemDeleted": this.OnItemDeleted(e); break;
                        }

                        break;

                    case "LoadEntries":

                        // These args read their range and other state straight from the posted
                        // JSON.
                        var cea = new RepeaterEntriesEventArgs(this, jr);

                        this.OnLoadEntries(cea);

                        // Stores the filled args as the page's main result, so the entries the
                        // handlers loaded are what the client call receives back.
                        this.TPage.ResultMain = cea;

                        break;

                    case "Command":

                        // The command name and its argument are read from the JSON into the args
                        // before Command handlers run.
                        var ca = new RepeaterCommandEventArgs();

                        ca.Deserialize(jr);

                        this.OnCommand(ca);

                        break;

                    default:

                        // The raw argument string is passed on, not the reader that has already
                        // consumed the first token.
                        base.RaiseEvent(name, argument);

                        break;

                }

            }

        }

        protected virtual void OnCommand(RepeaterCommandEventArgs e)
        {
            this.Command.Raise(this, e);
        }

        protected virtual void OnLoadEntries(RepeaterEntriesEventArgs e)
        {
            this.LoadEntries.Raise(this, e);
        }

        protected virtual void OnItemAdded(RepeaterItemEventArgs e)
        {
            this.ItemAdded.Raise(this, e);
        }

        protected virtual void OnItemUpdated(RepeaterItemEventArgs e)
        {
            this.ItemUpdated.Raise(this, e);
        }

        protected virtual void OnItemDeleted(RepeaterItemEventArgs e)
        {
            this.ItemDeleted.Raise(this, e);
        }

        /// <summary>
        /// Called from outside this class, which the protected internal modifier allows within the
        /// assembly. Overrides should call base to keep the event raised.
        /// </summary>
        protected internal virtual void OnSerialize(SerializeEventArgs e)
        {
            if (this.Serialize != null)
            {
                this.Serialize(this, e);
            }
        }

        protected internal virtual void OnDeserialize(DeserializeEventArgs e)
        {
            if (this.Deserialize != null)
            {
                this.Deserialize(this, e);
            }
        }

        /// <summary>
        /// GetEmptyEntry relies on this to obtain entry instances.
        /// </summary>
        protected virtual void OnCreateEntry(RepeaterItemEventArgs e)
        {
            if (this.CreateEntry != null)
            {
                this.CreateEntry(this, e);
            }
        }

        protected internal virtual void OnBindItem(BindEventArgs e)
        {
            this.BindItem.Raise(this, e);
        }

        /// <summary>
        /// Asks CreateEntry handlers for a new entry. Having no handler, or a handler that leaves
        /// Entry null, throws InvalidOperationException instead of returning null.
        /// </summary>
        protected internal object GetEmptyEntry()
        {
            var e = new RepeaterItemEventArgs();
            this.OnCreateEntry(e);
            if (e.Entry == null)
            {
                throw
                    new InvalidOperationException(
                        "Deserialization error: RepeaterItemEventArgs.Entry is null. Please check that an entry creating handler is associated with this control and that the handler sets the Entry property of the event args."
                    );
            }
            else
            {
                return e.Entry;
            }
        }

        #endregion

        #region Overridden/shadowed members

        /// <summary>
        /// A posted value is read into entries of the current value's kind, linked to this
        /// repeater, which creates and reads each entry.
        /// </summary>
        protected override void DeserializeValue(IJsonReader jr)
        {
            // Cloning keeps the kind of the existing entries collection; the new value is linked
            // to this repeater before any entry is read.
            var value = new RepeaterValue { _owner = this, Entries = (IRepeaterEntries)((ICloneable)this.Value.Entries).Clone() };
            value.Entries.Clear();
            // Moves the reader onto the first token before RepeaterValue starts reading.
            jr.Read();
            value.Deserialize(jr);
            // Goes through the Value setter, which links the new value to this repeater again.
            this.Value = value;
        }

        /// <summary>
        /// After the base script, it writes template setup, the field map, the sort table and, if
        /// enabled, the URL parameter names, each as calls on the client variable varName.
        /// </summary>
        public override void RenderInitScriptInternal(HtmlTextWriter writer, string varName)
        {

            base.RenderInitScriptInternal(writer, varName);

            // Both item templates emit setup script against the same client variable.
            this.ViewItem.RenderInitScript(writer, varName);
            this.EditItem.RenderInitScript(writer, varName);

            this.RenderInitScriptInternal_Fields(writer, varName);

            this.RenderInitScriptInternal_Sorts(writer, varName);

            this.RenderInitScriptInternal_UrlParams(writer, varName);

        }

        /// <summary>
        /// Emits "varName.get_Value().SetFields(&lt;json&gt;);" with the field tree built by the
        /// recursive writer below.
        /// </summary>
        private void RenderInitScriptInternal_Fields(HtmlTextWriter writer, string varName)
        {

            writer.WriteScript("{0}.get_Value().SetFields(", varName);

            this.RenderInitScriptInternal_Fields_Recursive(
                new JsonWriter(writer),
                this.Fields
            );

            writer.WriteScript(");");

        }

        /// <summary>
        /// Each field becomes [objectProperty, jsonProperty] with a third element, a nested array
        /// of the same shape, when it has children. Example: Name→a and Address→c with child City→b
        /// give [["Name","a"],["Address","c",[["City","b"]]]], with object names first passed
        /// through PrepareScript.
        /// </summary>
        private void RenderInitScriptInternal_Fields_Recursive(JsonWriter jw, IEnumerable<PropertyPair> props)
        {

            jw.StartArray();

            foreach (var e in props)
            {
                jw.StartArray();
                jw.Value(this.TPage.PrepareScript(e.ObjectProperty));
                jw.Value(e.JSONProperty);
                // Leaves have no third element at all rather than an empty array.
                if (e.Children.Count > 0)
                {
                    this.RenderInitScriptInternal_Fields_Recursive(jw, e.Children);
                }
                jw.EndArray();
            }

            jw.EndArray();

        }

        /// <summary>
        /// Emits DeserializeSorts with one [expression, urlName] entry per sort, plus a third array
        /// of client IDs when the sort has controls.
        /// </summary>
        private void RenderInitScriptInternal_Sorts(HtmlTextWriter writer, string varName)
        {

            writer.WriteScript("{0}.DeserializeSorts(", varName);

            var jw = new JsonWriter(writer);

            jw.StartArray();

            foreach (var sp in this.Sorts)
            {

                jw.StartArray();

                jw.Value(this.TPage.PrepareScript(sp.Expression));
                jw.Value(sp.UrlName);

                // Only Link controls contribute IDs, so a sort whose controls are all non-Link
                // gets an empty third array.
                if (sp.SortControls.Count > 0)
                {

                    jw.StartArray();

                    foreach (var sortControl in sp.SortControls)
                    {
                        // DoConstructHrefs_Sorting sets RenderIdAttribute on these links so that
                        // their client IDs exist in the page.
                        if (sortControl is Link)
                        {
                            jw.Value(sortControl.ClientID);
                        }
                    }

                    jw.EndArray();

                }

                jw.EndArray();

            }

            jw.EndArray();

            writer.WriteScript(");");

        }

        /// <summary>
        /// Hands the parameter names and separators to the client, which lets client-side
        /// navigation read and write the same parameters as the server.
        /// </summary>
        private void RenderInitScriptInternal_UrlParams(HtmlTextWriter writer, string varName)
        {

            // This is gated by ClientSideHashNavigation; the URL scripts in RegisterIncludes are
            // gated by ProcessUrlEnabled instead.
            if (this.ClientSideHashNavigation)
            {

                // The two separators are passed pairs-separator first, then name-value separator,
                // which is the reverse of their property order.
                writer.WriteScript(
                    "{0}.SetUrlParams(\"{1}\", \"{2}\", \"{3}\", \"{4}\", \"{5}\", \"{6}\");",
                    varName,
                    this.PageUrlParam,
                    this.SortExpressionUrlParam,
                    this.SortDirectionUrlParam,
                    this.FiltersUrlParam,
                    this.FiltersUrlParamFilterPairsSeparator,
                    this.FiltersUrlParamNameValueSeparator
                );

            }

        }

        /// <summary>
        /// In the designer a plain text label goes before the normal contents, so the control is
        /// visible even without entries.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            
            if (this.IsDesignMode)
            {
                writer.Write("Repeater<br/>");
            }

            base.RenderContents(writer);

        }

        #endregion

        #region Public/Internal properties

        /// <summary>
        /// Client-visible properties are shared across all repeaters through the static definition
        /// set below.
        /// </summary>
        public override Properties ClientProperties
        {
            get { return Repeater._clientProperties; }
        }

        /// <summary>
        /// Extends the base definitions with the repeater's own properties. Each entry pairs a
        /// property name with a short name used in the client JSON, plus a default value. The sort
        /// expression entries carry custom code for converting to and from the client.
        /// </summary>
        protected static Properties _clientProperties =
            TControl.Define(
                BaseValueDisplayControl._clientProperties,

                    new JsonPropertyDefinition<PagerSettings>("Pager", "P"),

                    new PropertyDefinition<int>("PageIndex", "PI", 0),

                    new PropertyDefinition<bool>("DisplayNewItem", "DNI", false),
                    new PropertyDefinition<bool>("DisplayEdit", "DE", false),

                    new EnumPropertyDefinition<Direction>("SortDirection", "SD", Direction.Ascending),
                    new EnumPropertyDefinition<Direction>("DefaultSortDirection", "DD", Direction.Ascending),

                    new PropertyDefinition<string>("SortExpression", "SE")
                    {
                        Serializer = (control, jw) => jw.Value(
                            ((Repeater)control).TPage.PrepareScript(
                                ((Repeater)control).SortExpression
                            )
                        ),
                        Deserializer = (control, jr) =>
                            control._State["SortExpression"] =
                                TPage.Current.JSObfuscator.Clarify((string)jr.Value),
                    },

                    new PropertyDefinition<string>("DefaultSortExpression", "DS")
                    {
                        Serializer = (control, jw) => jw.Value(
                            ((Repeater)control).TPage.PrepareScript(
                                ((Repeater)control).DefaultSortExpression
                            )
                        ),
                        Deserializer = (control, jr) =>
                            control._State["DefaultSortExpression"] =
                                TPage.Current.JSObfuscator.Clarify((string)jr.Value),
                    },

                    new PropertyDefinition<RepeaterEntriesOperationMode>(
                        "SortingMode", 
                        "SM",
                        RepeaterEntriesOperationMode.Automatic
                    ),

                    new PropertyDefinition<bool>("ProcessUrlEnabled", "PU", true),

                    new EnumPropertyDefinition<RepeaterEntriesOperationMode>(
                        "FilteringMode", 
                        "FM",
                        RepeaterEntriesOperationMode.Automatic
                    ),

                    new ListJsonPropertyDefinition<JsonList<RepeaterFilter>>("Filters", "Fs", new JsonList<RepeaterFilter>())

            );

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Browsable(false)]
        public SingleInstanceTemplate Header { get { return this._header; } }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Browsable(false)]
        public SingleInstanceTemplate Footer { get { return this._footer; } }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Browsable(false)]
        public MultipleInstanceTemplate ViewItem { get { return this._viewItem; } }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [Browsable(false)]
        public MultipleInstanceTemplate EditItem { get { return this._editItem; } }

        /// <summary>
        /// The setter always re-links the new value to this repeater, and code elsewhere assigns
        /// through this property for that reason.
        /// </summary>
        [Browsable(false)]
        public override RepeaterValue Value
        {
            get { return this._value; }
            set { this._value = value; this._value._owner = this; }
        }
        
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<PropertyPair> Fields { get { return this._fields; } }

        [DefaultValue(false)]
        public bool DisplayNewItem
        {
            get { return this.GetProperty<bool>("DisplayNewItem"); }
            set { this.ViewState["DisplayNewItem"] = value; }
        }

        [DefaultValue(false)]
        public bool DisplayEdit
        {
            get { return this.GetProperty<bool>("DisplayEdit"); }
            set { this.ViewState["DisplayEdit"] = value; }
        }

        /// <summary>
        /// The range of entries on the current page, clamped to the existing entries and to a valid
        /// page. Example: with Pager.Size 10, ActualPageIndex 2 and 25 entries, the range is
        /// 20..25. A page size of 0 means no paging and covers every entry.
        /// </summary>
        [Browsable(false)]
        public IntRange EntriesRange
        {
            get
            {
                if (this.Pager.Size == 0)
                {
                    return new IntRange(0, this.Value.NumEntries);
                }
                else
                {
                    var start = this.Pager.Size * this.ActualPageIndex;
                    // The end is capped at NumEntries, so the last page can be shorter than
                    // Pager.Size.
                    return new IntRange(start, Math.Min(this.Value.NumEntries, this.Pager.Size * (this.ActualPageIndex + 1)));
                }
            }
        }

        /// <summary>
        /// Like EntriesRange, but uses the requested PageIndex unclamped and without a cap at
        /// NumEntries. Example: with size 10 and PageIndex 7 the range is 70..80 even when only 25
        /// entries exist.
        /// </summary>
        [Browsable(false)]
        public IntRange DesiredEntriesRange
        {
            get
            {
                if (this.Pager.Size == 0)
                {
                    return new IntRange(0, this.Value.NumEntries);
                }
                else
                {
                    var start = this.Pager.Size * this.PageIndex;
                    return new IntRange(start, this.Pager.Size * (this.PageIndex + 1));
                }
            }
        }

        [DefaultValue(true)]
        public bool EnableServerRender { get; set; }
             
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public ControlCollection<SortPair> Sorts
        {
            get { return this._sorts; }
        }

        [DefaultValue(true)]
        public bool AutoPopulateSorts { get; set; }
        
        /// <summary>
        /// Stored under the placeholder name, so the ViewState key, the posted LoadEntries property
        /// and the client property all share the name "SortDirection".
        /// </summary>
        [DefaultValue(Direction.Ascending)]
        public Direction SortDirection
        {
            get { return this.GetProperty<Direction>(SortDirectionPlaceHolder); }
            set { this.ViewState[SortDirectionPlaceHolder] = value; }
        }

        [DefaultValue(Direction.Ascending)]
        public Direction DefaultSortDirection
        {
            get { return this.GetProperty<Direction>("DefaultSortDirection"); }
            set { this.ViewState["DefaultSortDirection"] = value; }
        }

        [DefaultValue("")]
        public string DefaultSortExpression
        {
            get { return this.GetProperty<string>("DefaultSortExpression"); }
            set { this.ViewState["DefaultSortExpression"] = value; }
        }

        /// <summary>
        /// Has no DefaultValue attribute, unlike the other sort properties.
        /// DoProcessUrl_SortExpression falls back to DefaultSortExpression when the URL has no
        /// value.
        /// </summary>
        public string SortExpression
        {
            get { return this.GetProperty<string>(SortExpressionPlaceHolder); }
            set { this.ViewState[SortExpressionPlaceHolder] = value; }
        }

        [DefaultValue(RepeaterEntriesOperationMode.Automatic)]
        public RepeaterEntriesOperationMode SortingMode
        {
            get { return this.GetProperty<RepeaterEntriesOperationMode>("SortingMode"); }
            set { this.ViewState["SortingMode"] = value; }
        }

        /// <summary>
        /// Read-only; the settings object is the one put into ViewState by Ctor_Props and edited in
        /// place, for example ButtonHref by DoConstructHrefs_Pager.
        /// </summary>
        [Editor(typeof(PropertyEditor), typeof(UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), PersistenceMode(PersistenceMode.InnerProperty)]
        public PagerSettings Pager
        {
            get { return this.GetProperty<PagerSettings>("Pager"); }
        }

        [DefaultValue(0)]
        public int PageIndex
        {
            get { return this.GetProperty<int>(PageIndexPlaceHolder); }
            set { this.ViewState[PageIndexPlaceHolder] = value; }
        }

        /// <summary>
        /// PageIndex clamped to 0..NumPages-1. Example: PageIndex 7 with 3 pages gives 2, and a
        /// negative PageIndex gives 0.
        /// </summary>
        [Browsable(false)]
        public int ActualPageIndex
        {
            get { return Math.Max(0, Math.Min(this.NumPages - 1, this.PageIndex)); }
        }

        /// <summary>
        /// Integer division rounds the count up. Example: 25 entries at size 10 give (24/10)+1 = 3
        /// pages, and 0 entries give (-1/10)+1 = 1 page, since C# division truncates toward zero.
        /// </summary>
        [Browsable(false)]
        public int NumPages
        {
            get 
            {
                return
                    (this.Pager.Size == 0) ?
                    1 :
                    ((this.Value.NumEntries - 1) / this.Pager.Size) + 1;
            }
        }

        /// <summary>
        /// A window of up to ButtonCount page buttons centred on the current page and shifted to
        /// stay within 0..NumPages.
        /// </summary>
        [Browsable(false)]
        public IntRange PagesRange
        {
            get 
            {

                // Example with ButtonCount 5 and 20 pages: page 10 gives 8..13, page 0 gives 0..5,
                // and page 19 gives 15..20. With fewer pages than buttons the window is
                // 0..NumPages.
                return
                    new IntRange(
                        Math.Max(
                            0,
                            Math.Min(this.ActualPageIndex - (this.Pager.ButtonCount / 2), this.NumPages - this.Pager.ButtonCount)
                        ),
                        Math.Min(
                            this.NumPages,
                            Math.Max(this.ActualPageIndex + (this.Pager.ButtonCount / 2) + 1, this.Pager.ButtonCount)
                        )
                    );

            }
        }

        [DefaultValue(true)]
        public bool ClientSideHashNavigation { get; set; }

        /// <summary>
        /// When off, Page_Load skips reading the query string but still builds hrefs, and
        /// RegisterIncludes leaves out the URL scripts.
        /// </summary>
        [DefaultValue(true)]
        public bool ProcessUrlEnabled
        {
            get { return this.GetProperty<bool>("ProcessUrlEnabled"); }
            set { this.ViewState["ProcessUrlEnabled"] = value; }
        }

        /// <summary>
        /// These name query parameters; each one stays unused while empty.
        /// </summary>
        [DefaultValue("")]
        public string SortExpressionUrlParam { get; set; }

        [DefaultValue("")]
        public string SortDirectionUrlParam { get; set; }

        [DefaultValue("")]
        public string PageUrlParam { get; set; }

        [DefaultValue("")]
        public string FiltersUrlParam { get; set; }

        [DefaultValue(":")]
        public string FiltersUrlParamNameValueSeparator { get; set; }

        [DefaultValue(";")]
        public string FiltersUrlParamFilterPairsSeparator { get; set; }

        /// <summary>
        /// Query-string processing clears and refills this list in place. Filters is also one of
        /// the properties posted with LoadEntries.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public JsonList<RepeaterFilter> Filters
        {
            get { return this.GetProperty<JsonList<RepeaterFilter>>("Filters"); }
        }

        [DefaultValue(RepeaterEntriesOperationMode.Automatic)]
        public RepeaterEntriesOperationMode FilteringMode
        {
            get { return this.GetProperty<RepeaterEntriesOperationMode>("FilteringMode"); }
            set { this.ViewState["FilteringMode"] = value; }
        }
        
        #endregion

        #region Protected/Internal properties

        #endregion

        #region Overridden/shadowed members

        /// <summary>
        /// The order matters. Markup is parsed before the templates are initialised. Defaults are
        /// added only after Init has reported whether a template exists. Header literals are
        /// replaced after the defaults, so the default header literal is converted as well.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {

            base.OnInit(e);

            // Markup has to be parsed first, because the later steps read Fields, Sorts and the
            // templates that it fills.
            this.ParseMarkup();

            // Page can be null, for instance outside a page at design time; URL processing then
            // never runs.
            if (this.Page != null)
            {
                this.Page.Load += this.Page_Load;
            }

            this.Init_Templates();

            this.Init_Template_Defaults();
            this.Init_Templates_ContainerIds();

            // The remaining steps need real templates and fields and are skipped in the designer.
            if (!this.IsDesignMode)
            {

                // A LoadEntries post sends the sort and filter properties but not the value, so
                // the server sees the client's current sort and filter when loading entries.
                if (this.LoadEntries.PostScenario != null)
                {
                    this.LoadEntries.PostScenario.EnsurePostControl(
                        new ControlReference(this)
                        {
                            Value = false,
                            Properties = new string[] 
                            { 
                                Repeater.SortDirectionPlaceHolder, 
                                Repeater.SortExpressionPlaceHolder,
                                "Filters",
                            }
                        }
                    );
                    // The scenario registered its scripts before it had this post control.
                    this.LoadEntries.PostScenario.DoRegisterIncludes();
                }

                // Value controls are found before the fields are mapped onto the templates.
                this.Init_FindValueControls();
                this.Init_DataFields();
                this.Init_ShortProps();

                // Sorts come last because auto-population walks Fields, and the URL names it
                // generates are needed by every sort URL and lookup.
                this.Init_Sorts();

            }

        }

        /// <summary>
        /// Runs during Page.Load, after OnInit has built the sort dictionaries that URL processing
        /// uses.
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {

            if (!this.IsDesignMode)
            {

                // With URL processing on, the query string is read first and hrefs are built
                // afterwards; otherwise only hrefs are built from the current properties.
                if (this.ProcessUrlEnabled)
                {
                    this.DoProcessUrl();
                }
                else
                {
                    this.DoConstructHrefs();
                }

                // The base load logic is run from here, after the URL state has been applied, so
                // it sees the resolved page and sort values.
                base.OnLoad(EventArgs.Empty);
                
            }

        }

        /// <summary>
        /// The URL page number is 1-based. Example: ?p=3 gives PageIndex 2, and a missing parameter
        /// gives 0. A non-numeric value makes int.Parse throw.
        /// </summary>
        private void DoProcessUrl_Page()
        {

            if (!string.IsNullOrEmpty(this.PageUrlParam))
            {
                // On a postback that already changed PageIndex, the posted value wins over the
                // URL.
                if (!this.Page.IsPostBack || !this.IsPropertyModified<int>(Repeater.PageIndexPlaceHolder))
                {
                    var pageParam = this.Page.Request.QueryString[this.PageUrlParam];
                    if (pageParam != null)
                    {
                        this.PageIndex = int.Parse(pageParam) - 1;
                    }
                    else
                    {
                        this.PageIndex = 0;
                    }
                }
            }

        }
                
        /// <summary>
        /// The URL carries a sort's UrlName, which is mapped back to its expression. A missing
        /// parameter restores DefaultSortExpression, and an unknown name throws from the dictionary
        /// lookup.
        /// </summary>
        private void DoProcessUrl_SortExpression()
        {

            if (!string.IsNullOrEmpty(this.SortExpressionUrlParam))
            {
                if (!this.Page.IsPostBack || !this.IsPropertyModified<string>(Repeater.SortExpressionPlaceHolder))
                {
                    var sortParam = this.Page.Request.QueryString[this.SortExpressionUrlParam];
                    if (sortParam != null)
                    {
                        this.SortExpression = this.GetSortByUrlName(sortParam).Expression;
                    }
                    else
                    {
                        this.SortExpression = this.DefaultSortExpression;
                    }
                }
            }

        }

        /// <summary>
        /// The URL carries the direction's integer value, which is cast straight to the enum. A
        /// missing parameter restores DefaultSortDirection.
        /// </summary>
        private void DoProcessUrl_SortDirection()
        {

            if (!string.IsNullOrEmpty(this.SortDirectionUrlParam))
            {
                if (!this.Page.IsPostBack || !this.IsPropertyModified<Direction>(Repeater.SortDirectionPlaceHolder))
                {
                    var sdParam = this.Page.Request.QueryString[this.SortDirectionUrlParam];
                    if (sdParam != null)
                    {
                        this.SortDirection = (Direction)(int.Parse(sdParam));
                    }
                    else
                    {
                        this.SortDirection = this.DefaultSortDirection;
                    }
                }
            }

        }

        /// <summary>
        /// The parameter holds filters joined by the pairs separator, each as urlName, operator
        /// number and value joined by the name-value separator. Example with the defaults:
        /// "a:2:x;b:0:y" yields two filters. Names are sort URL names, so a filter can only target
        /// an expression registered in Sorts.
        /// </summary>
        private void DoProcessUrl_Filters()
        {

            if (!string.IsNullOrEmpty(this.FiltersUrlParam))
            {
                if (!this.Page.IsPostBack || !this.IsPropertyModified<JsonList<RepeaterFilter>>("Filters"))
                {
                    var fParam = this.Page.Request.QueryString[this.FiltersUrlParam];
                    if (fParam != null)
                    {

                        // Clearing first makes the URL the only source of the list; pairs are not
                        // merged with existing filters.
                        this.Filters.Clear();

                        // Empty pairs, such as those left by a trailing separator, are dropped.
                        var pairs = fParam.Split(new[] { this.FiltersUrlParamFilterPairsSeparator }, StringSplitOptions.RemoveEmptyEntries);

                        foreach (var pair in pairs)
                        {
                            // Each pair needs at least three parts, because nv[1] and nv[2] are
                            // indexed directly.
                            var nv = pair.Split(new[] { this.FiltersUrlParamNameValueSeparator }, StringSplitOptions.None);
                            this.Filters.Add(new RepeaterFilter 
                            { 
                                Expression = this.GetSortByUrlName(nv[0]).Expression,
                                Operator = (RepeaterFilterOperator)int.Parse(nv[1]),
                                Value = nv[2],
                            });
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Builds the pager href from the current URL, with the page parameter set to
        /// PageIndexToken. The current sort expression and direction are added only while a sort is
        /// active, so paging keeps the sort.
        /// </summary>
        private void DoConstructHrefs_Pager()
        {

            if (!string.IsNullOrEmpty(this.PageUrlParam))
            {

                // Starting from the current path and query carries over unrelated parameters;
                // EnsureParameter then sets this repeater's own.
                var url = this.Load_ConstructUrl_GetInitial();

                url = url.EnsureParameter(this.PageUrlParam, Repeater.PageIndexToken);

                if (!string.IsNullOrEmpty(this.SortExpressionUrlParam) && !string.IsNullOrEmpty(this.SortExpression))
                {
                    url = url.EnsureParameter(this.SortExpressionUrlParam, this.GetSortByExpression(this.SortExpression).UrlName);
                }

                // The direction is written only alongside an active sort expression, even when the
                // direction parameter is configured.
                if (!string.IsNullOrEmpty(this.SortDirectionUrlParam) && !string.IsNullOrEmpty(this.SortExpression))
                {
                    url = url.EnsureParameter(this.SortDirectionUrlParam, ((int)this.SortDirection).ToString());
                }

                // This becomes the default href of the pager buttons.
                this.Pager.ButtonHref.Default = url;

            }
        }

        /// <summary>
        /// Builds the sorter URL template, then wires every sort control. Command controls always
        /// get the client sort script, while Link and LinkButton controls get a real href only when
        /// sorting has a URL parameter.
        /// </summary>
        private void DoConstructHrefs_Sorting()
        {

            string url;

            // The template keeps both sort tokens, which GetSorterHref later resolves for each
            // sort.
            if (!string.IsNullOrEmpty(this.SortExpressionUrlParam))
            {

                url = this.Load_ConstructUrl_GetInitial();

                url = url.EnsureParameter(this.SortExpressionUrlParam, Repeater.SortExpressionToken);

                if (!string.IsNullOrEmpty(this.SortDirectionUrlParam))
                {
                    url = url.EnsureParameter(this.SortDirectionUrlParam, Repeater.SortDirectionToken);
                }

                // When paging is on, the current page is written 1-based so that re-sorting stays
                // on the same page number.
                if (!string.IsNullOrEmpty(this.PageUrlParam) && this.Pager.Size != 0)
                {
                    url = url.EnsureParameter(this.PageUrlParam, (this.PageIndex + 1).ToString());
                }

                this._sorterHref = url;

            }

            // Runs even without URL parameters, because client-side sorting through
            // GetSorterScript does not depend on them.
            foreach (var sp in this.Sorts)
            {

                foreach (var e in sp.SortControls)
                {

                    // Client-side sorting needs the element ID, which is why the ID attribute is
                    // switched on.
                    if (e is BaseCommandControl)
                    {
                        var bcc = (BaseCommandControl)e;
                        bcc.Click.Client = this.GetSorterScript(sp.Expression);
                        bcc.RenderIdAttribute = true;
                    }

                    // Links get hrefs only when _sorterHref was built above, since GetSorterHref
                    // needs it.
                    if (!string.IsNullOrEmpty(this.SortExpressionUrlParam))
                    {

                        if (e is Link)
                        {
                            var l = (Link)e;
                            l.Href = this.GetSorterHref(sp.Expression);
                            l.RenderIdAttribute = true;
                        }
                        else if (e is LinkButton)
                        {
                            var lb = (LinkButton)e;
                            lb.Href = this.GetSorterHref(sp.Expression);
                        }

                    }

                }

            }
        }

        /// <summary>
        /// The request path, passed through EnsureNoDefaultPage, combined with the full current
        /// query string.
        /// </summary>
        private string Load_ConstructUrl_GetInitial()
        {
            return
                this.Page.Request.Path.EnsureNoDefaultPage()
                .CreatePathAndQuery(this.Page.Request.QueryString.ToString());
        }

        #region Initialization

        /// <summary>
        /// Each template is initialised before Init_Template_Defaults checks its Template property.
        /// </summary>
        protected virtual void Init_Templates()
        {

            this.ViewItem.Init();
            this.EditItem.Init();

            this.Header.Init();
            this.Footer.Init();

        }

        /// <summary>
        /// Each default is added on its own, so a custom header with no footer template still gets
        /// the closing &lt;/div&gt; appended after it.
        /// </summary>
        protected virtual void Init_Template_Defaults()
        {
            
            // The ItemsContainer attribute marks the element that holds the rendered items; see
            // _rgxItemsContainer.
            if (this.Header.Template == null)
            {
                this.Header.Container.Controls.Add(new LiteralControl("<div ItemsContainer>"));
            }

            if (this.Footer.Template == null)
            {
                this._footer.Container.Controls.Add(new LiteralControl("</div>"));
            }

        }

        /// <summary>
        /// Replaces every LiteralControl in the header, at any depth, with a RepeaterLiteral
        /// holding the same text.
        /// </summary>
        protected virtual void Init_Templates_ContainerIds()
        {

            // The literals are collected first and replaced afterwards, so no control collection
            // is changed while the recursive walk is enumerating it.
            var literals = new List<LiteralControl>();    
    
            this.Header.Container.ForEachRecursive<LiteralControl>(lc => literals.Add(lc));

            foreach (var lc in literals)
            {
                lc.Parent.Replace(lc, new RepeaterLiteral(this) { Text = lc.Text });
            }

        }

        protected virtual void Init_FindValueControls()
        {
            this.ViewItem.FindValueControls();
            this.EditItem.FindValueControls();
        }

        /// <summary>
        /// Property paths are split on dots with empty parts dropped. Example: "Address.City" gives
        /// ["Address","City"], and "a..b" gives ["a","b"].
        /// </summary>
        protected virtual void Init_DataFields()
        {

            this.ViewItem.Populate(this.Fields, path => path.Split(new[] { "." }, StringSplitOptions.RemoveEmptyEntries));
            this.EditItem.Populate(this.Fields, path => path.Split(new[] { "." }, StringSplitOptions.RemoveEmptyEntries));

        }

        protected virtual void Init_ShortProps()
        {
            this.Init_ShortProps_Recursive(this.Fields);
        }

        /// <summary>
        /// Each field without a JSONProperty gets a name generated from ObjectProperty, while names
        /// set in markup are kept. Every recursion level uses its own new generator instance.
        /// </summary>
        private void Init_ShortProps_Recursive(IEnumerable<PropertyPair> list)
        {

            var no = new NameObfuscator();

            foreach (var pp in list)
            {

                if (string.IsNullOrEmpty(pp.JSONProperty))
                {
                    pp.JSONProperty = no.ObfuscateName(pp.ObjectProperty);
                }

                // Children are processed after their parent, at every depth of the field tree.
                this.Init_ShortProps_Recursive(pp.Children);

            }

        }

        /// <summary>
        /// The dictionaries are built even when auto-population is off, so sorts declared in markup
        /// can still be looked up.
        /// </summary>
        protected virtual void Init_Sorts()
        {
            if (this.AutoPopulateSorts)
            {
                this.Init_Sorts_Expressions();
                this.Init_Sorts_UrlNames();
            }
            this.Init_Sorts_Dictionaries();
        }

        protected virtual void Init_Sorts_Expressions()
        {
            this.Init_Sorts_Expressions_Recursive(string.Empty, this.Fields);
        }

        /// <summary>
        /// Only leaf fields become sorts, with dotted paths built from their parents. Example: Name
        /// plus Address with City and Zip produce "Name", "Address.City" and "Address.Zip".
        /// </summary>
        private void Init_Sorts_Expressions_Recursive(string prefix, IEnumerable<PropertyPair> list)
        {
            foreach (var pp in list)
            {
                if (pp.Children.Count > 0)
                {
                    this.Init_Sorts_Expressions_Recursive(prefix + pp.ObjectProperty + ".", pp.Children);
                }
                else
                {
                    // Ensure adds the pair through the sort collection, which is filled from
                    // markup as well.
                    this.Sorts.Ensure(new SortPair { Expression = prefix + pp.ObjectProperty });
                }
            }
        }

        /// <summary>
        /// Gives sorts without a UrlName a name generated from their expression; existing URL names
        /// stay as they are.
        /// </summary>
        private void Init_Sorts_UrlNames()
        {

            var no = new NameObfuscator();

            foreach (var sp in this.Sorts)
            {
                if (string.IsNullOrEmpty(sp.UrlName))
                {
                    sp.UrlName = no.ObfuscateName(sp.Expression);
                }
            }

        }

        /// <summary>
        /// A later sort with the same UrlName or Expression replaces the earlier one in the
        /// corresponding dictionary.
        /// </summary>
        private void Init_Sorts_Dictionaries()
        {

            foreach (var sp in this.Sorts)
            {
                this._sortsByUrlNames[sp.UrlName] = sp;
                this._sortsByExpressions[sp.Expression] = sp;
            }

        }

        #endregion

        /// <summary>
        /// Adds the client scripts this control depends on, to the collection the page renders.
        /// </summary>
        protected internal override void RegisterIncludes(IncludeCollection includes)
        {

            // FieldBinding is added before the base includes and everything else after them.
            includes.Add(Script.FieldBinding);

            base.RegisterIncludes(includes);

            includes.Add(Script.Throw);
            includes.Add(Script.Element_PerformRecursive);
            includes.Add(Script.Element_ClearChildNodes);
            includes.Add(Script.Element_AddClass);
            includes.Add(Script.Element_RemoveClass);
            includes.Add(Script.DataTemplate);
            includes.Add(Script.Array_AddRange);
            includes.Add(Script.Number);
            includes.Add(Script.Char);
            includes.Add(Script.Array_Contains);
            includes.Add(Script.Array_Clear);
            includes.Add(Script.Array_First);
            includes.Add(Script.Array_Remove);
            includes.Add(Script.Array_IndexOf);
            includes.Add(Script.Array_AddRange);
            includes.Add(Script.String_IsNullOrEmpty);
            includes.Add(Script.TEnums_Direction);
            includes.Add(Script.JsonCompatibleCollection);
            includes.Add(Script.Range);
            includes.Add(Script.Function_Bind);
            includes.Add(Script.Elements);
            includes.Add(Script.EventJoiner);

            // The hash and URL helpers are only needed when URL processing is on.
            if (this.ProcessUrlEnabled)
            {
                includes.Add(Script.Location_GetHashParam);
                includes.Add(Script.HashChangeHandler);
                includes.Add(Script.UrlHelper_EnsureParameter);
                includes.Add(Script.UrlHelper_SetHash);
            }

            // The repeater's own scripts are embedded resources, located through this type's
            // assembly.
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Repeater.RepeaterEntriesOperationMode.js", typeof(Repeater)));
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Repeater.RepeaterSortPair.js", typeof(Repeater)));
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Repeater.RepeaterFilterOperator.js", typeof(Repeater)));
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Repeater.RepeaterFilter.js", typeof(Repeater)));
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Repeater.EntryArgumentEventArgs.js", typeof(Repeater)));
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Repeater.RepeaterItemEventArgs.js", typeof(Repeater)));
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Repeater.PagerElement.js", typeof(Repeater)));
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Repeater.PagerSettings.js", typeof(Repeater)));
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Repeater.RepeaterValue.js", typeof(Repeater)));
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Repeater.RepeaterItem.js", typeof(Repeater)));
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Repeater.RepeaterPageButton.js", typeof(Repeater)));
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Repeater.RepeaterPager.js", typeof(Repeater)));
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Repeater.Repeater.js", typeof(Repeater)));
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Repeater.RepeaterInit.js", typeof(Repeater)));
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Repeater.RepeaterPaging.js", typeof(Repeater)));
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Repeater.RepeaterSorting.js", typeof(Repeater)));
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Repeater.RepeaterCommands.js", typeof(Repeater)));
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Repeater.RepeaterDisplay.js", typeof(Repeater)));
            includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Repeater.RepeaterFiltering.js", typeof(Repeater)));

            // The client URL handling follows the same ProcessUrlEnabled switch as the server side
            // in Page_Load.
            if (this.ProcessUrlEnabled)
            {
                includes.Add(new ScriptResourceInclude("TELLAVEL.Turbo.Res.JS.Repeater.RepeaterUrls.js", typeof(Repeater)));
            }

        }

        /// <summary>
        /// Called from the constructor via Ctor_Templates, so an override runs before any derived
        /// constructor body has run.
        /// </summary>
        protected virtual RepeaterRenderedItemsContainer CreateRenderedItemsContainer()
        {
            return new RepeaterRenderedItemsContainer(this);
        }

        #endregion

    }
}
