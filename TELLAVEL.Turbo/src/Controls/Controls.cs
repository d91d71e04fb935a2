#pragma warning disable 168
namespace TELLAVEL.Turbo.Controls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public enum AssignedClientIdResolveMode
    {
        /// <summary>
        /// Explicit values that are not flags.
        /// </summary>
        None=0, Element=1, Control=2
    }

    public enum BlockingMode
    {
        /// <summary>
        /// Values rise with the amount blocked. None is implicitly 0.
        /// </summary>
        None, BGOnly=1, BGAndPopups=2, All=3
    }

    public enum ControlTransferDirection
    {
        /// <summary>
        /// Both = Post | Return (1 | 2 = 3), so the values can be tested as flags.
        /// </summary>
        None = 0, Post = 1, Return = 2, Both = 3
    }

    /// <summary>
    /// Drop-down list position.
    /// </summary>
    public enum DropDownPosition
    {
        /// <summary>
        /// After label.
        /// </summary>
        After,
        /// <summary>
        /// Before label.
        /// </summary>
        Before
    }

    /// <summary>
    /// DropDown display manipulators.
    /// </summary>
    public enum DropDownTrigger
    {
        /// <summary>
        /// Show drop-down when hovering.
        /// </summary>
        Hover,
        /// <summary>
        /// Show drop-down when clicked in box.
        /// </summary>
        Click
    }


    /// <summary>
    /// Defines on which views the column is visible in a <see cref="TGridView"/>.
    /// </summary>
    public enum GridColumnVisibility
    {
        /// <summary>
        /// Column is not visible.
        /// </summary>
        None = 0,
        /// <summary>
        /// Column is visible on any view.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
        Any = 1,
        /// <summary>
        /// Column is visible for view mode of a <see cref="TGridView"/>.
        /// </summary>
        ViewMode = 2 + Any,
        /// <summary>
        /// Column is visible for edit mode of a <see cref="TGridView"/>.
        /// </summary>
        EditMode = 4 + Any,
        /// <summary>
        /// Column is visible on all views.
        /// </summary>
        Always = ViewMode | EditMode
    }

    /// <summary>
    /// Determines grouped paging mode.
    /// </summary>
    public enum GroupedPagingMode
    {
        /// <summary>
        /// Page entries to be displayed and group, ignoring their top group.
        /// </summary>
        PageEntriesThenGroup = 0,

        /// <summary>
        /// Group the entries, page the groups.
        /// </summary>
        GroupThenPageEntries = 1,

        /// <summary>
        /// Group the entries, page the top groups.
        /// </summary>
        GroupThenPageTopGroups = 2
    }

    /// <summary>
    /// The explicit values mirror TEnums_HttpVerb.
    /// </summary>
    public enum HttpVerb
    {
        /// <summary>
        /// The numbers are fixed so they stay stable between server and client.
        /// </summary>
        Get = 0, Post = 1
    }

    /// <summary>
    /// Complex turbo control.
    /// </summary>
    public interface IComplexControl
    {
        /// <summary>
        /// This is the name of the client class for this control.
        /// </summary>
        string ClientClassName { get; }

        /// <summary>
        /// Renders the client initialize script.
        /// </summary>
        /// <param name="writer">HTML writer.</param>
        void RenderInitScript(HtmlTextWriter writer);

        /// <summary>
        /// Same as RenderInitScript, but uses the given client variable name.
        /// </summary>
        void RenderInitScriptInternal(HtmlTextWriter writer, string varName);

        /// <summary>
        /// Writes the load script for the given client variable name.
        /// </summary>
        void RenderLoadScriptInternal(HtmlTextWriter writer, string varName);

        /// <summary>
        /// This is the client event fired while the control is initialized.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        ClientEvent InitControl { get; }

    }

    /// <summary>
    /// Input list control.
    /// </summary>
    public interface IComplexInputListControl : IListControl, ISubComponent<IListControl>
    {
        /// <summary>
        /// Gets or sets the repeat direction.
        /// </summary>
        /// <value>The repeat direction.</value>
        Orientation RepeatDirection { get; set; }

        /// <summary>
        /// This renders one option in the input list's own layout.
        /// </summary>
        void RenderItemOptionInternal(HtmlTextWriter writer, ListItem item);
    }


    /// <summary>
    /// Defines <see cref="System.Web.UI.Control"/> that is referenced by this one.
    /// </summary>
    public interface IControlReference
    {

        /// <summary>
        /// Gets or sets the <see cref="System.Web.UI.Control"/> referenced by this one (that is, this control proxies it).
        /// </summary>
        string ControlId { get; set; }

        /// <summary>
        /// Gets the <see cref="System.Web.UI.Control"/> referenced by this one (that is, this control proxies it).
        /// </summary>
        Control Control { get; }
    }

    /// <summary>
    /// Defines a control that renders an image.
    /// </summary>
    public interface IImageControl
    {
        /// <summary>
        /// Gets or sets the path to the image to display in the control.
        /// </summary>
        string Src { get; set; }

        /// <summary>
        /// Gets or sets alternate text to display when the image is unavailable.
        /// </summary>
        string Alt { get; set; }
    }

    /// <summary>
    /// List control.
    /// </summary>
    public interface IListControl : ISubComponent<IListControl>
    {
        /// <summary>
        /// Gets the items.
        /// </summary>
        ListItemCollection Items { get; }

        /// <summary>
        /// Gets the options.
        /// </summary>
        ListItem[] Options { get; }

        /// <summary>
        /// Class name for an item.
        /// </summary>
        string ItemCssClass { get; set; }

        /// <summary>
        /// Class name for a group.
        /// </summary>
        string GroupCssClass { get; set; }


        /// <summary>
        /// Gets the first item entries.
        /// </summary>
        List<ListItem> FirstItems { get; }

        /// <summary>
        /// Gets the first category items' entries.
        /// </summary>
        List<ListItem> CategoryFirstItems { get; }

        /// <summary>
        /// Adds the first items.
        /// </summary>
        void AddFirstItems();

        /// <summary>
        /// Binds the given source, using these field names for value, text and category.
        /// </summary>
        void DataBind(object dataSource, string valueField, string textField, string categoryField);

        /// <summary>
        /// Renders an item group to the specified <paramref name="writer"/>.
        /// </summary>
        /// <param name="writer">A <see cref="System.Web.UI.HtmlTextWriter"/> that represents the output stream to render HTML content on the client.</param>
        /// <param name="item">An item.</param>
        void RenderItemGroup(HtmlTextWriter writer, ListItem item);

        /// <summary>
        /// Renders an item option to the specified <paramref name="writer"/>.
        /// </summary>
        /// <param name="writer">A <see cref="System.Web.UI.HtmlTextWriter"/> that represents the output stream to render HTML content on the client.</param>
        /// <param name="item">An item.</param>
        void RenderItemOption(HtmlTextWriter writer, ListItem item);
    }

    /// <summary>
    /// Multiple-selection list control.
    /// </summary>
    public interface IMultiValueListControl : IListControl, ISubComponent<IListControl>
    {
        /// <summary>
        /// Gets the values of the selected items.
        /// </summary>
        /// <value>The selected values.</value>
        List<string> Values { get; }

        /// <summary>
        /// Gets the selected items.
        /// </summary>
        /// <value>The selected items.</value>
        List<ListItem> SelectedItems { get; }


        /// <summary>
        /// Gets the indices of selected items.
        /// </summary>
        /// <value>The selected indices.</value>
        List<int> SelectedIndices { get; }


    }

    /// <summary>
    /// Class for Repeater's entries collection.
    /// </summary>
    public interface IRepeaterEntries : IList, TELLAVEL.JSON.IJsonCompatible, TELLAVEL.JSON.IJsonSerializable, TELLAVEL.JSON.IJsonDeserializable, ICloneable
    {

        /// <summary>
        /// Sets the owner.
        /// </summary>
        /// <value>The owner.</value>
        RepeaterValue Owner { set; }


        /// <summary>
        /// Sets the repeater.
        /// </summary>
        /// <value>The repeater.</value>
        Repeater Repeater { set; }


        /// <summary>
        /// Gets the value of data (actually its indirectly-contained property).
        /// </summary>
        /// <param name="iEntry">The index of item to retrieve the value for.</param>
        /// <param name="propertyPath">Path that leads to the value of an item starting from corresponding <see cref="RepeaterValue"/>.</param>
        /// <returns>The value of a property for item retrieved by an <see cref="RepeaterValue"/> object determined by <paramref name="propertyPath"/> param.</returns>
        object GetValue(int iEntry, string propertyPath);

    }

    /// <summary>
    /// Server event.
    /// </summary>
    public interface IServerEvent<T> where T : EventArgs
    {
        /// <summary>
        /// Occurs when event is raised on the server.
        /// </summary>
        event EventHandler<T> Server;

        /// <summary>
        /// Raises the event.
        /// </summary>
        void Raise(object sender, T e);

        /// <summary>
        /// Gets a value indicating whether this event can be raised.
        /// </summary>
        bool Active { get; }
    }

    /// <summary>
    /// Single-item list control class.
    /// </summary>
    public interface ISingleValueListControl : IListControl, ISubComponent<IListControl>
    {
        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        /// <value>The selected item.</value>
        ListItem SelectedItem { get; set; }


        /// <summary>
        /// Gets or sets the index of the selected item.
        /// </summary>
        /// <value>The index of the selected item.</value>
        int SelectedIndex { get; set; }


    }

    /// <summary>
    /// Support for <see cref="TInput"/> value, focus, data and validation inclusion.
    /// </summary>
    public interface IValueControlContainer
    {
        /// <summary>
        /// The collection (container) of all children controls that provide values.
        /// </summary>
        /// <value>The list of all children that provide values.</value>
        List<ControlReference> ValueChildren { get; }

        /// <summary>
        /// The collection (container) of all children controls that provide properties.
        /// </summary>
        /// <value>The list of all children that provide properties.</value>
        List<ControlReference> PropertiesChildren { get; }

        /// <summary>
        /// Gets the control that may have client focus.
        /// </summary>
        /// <value>The focusable control.</value>
        TControl Focusable { get; }

        /// <summary>
        /// Gets the control to display validation to.
        /// </summary>
        /// <value>The control to receive validation messages.</value>
        TControl Validatable { get; }

        /// <summary>
        /// Gets the controls that are required for validation.
        /// </summary>
        /// <value>The required controls.</value>
        List<TControl> RequiredValidationFields { get;}

    }

    /// <summary>
    /// Action type for menu item.
    /// </summary>
    public enum MenuItemActionType
    {
        /// <summary>
        /// Hyper-link (nagivate to specified URL).
        /// </summary>
        HyperLink,
        /// <summary>
        /// Predefined server event.
        /// </summary>
        Event
    }

    /// <summary>
    /// Determines when the pager is displayed.
    /// </summary>
    public enum PagerDisplayMode
    {
        /// <summary>
        /// Always render pager control.
        /// </summary>
        ShowAlways = 0,
        /// <summary>
        /// Render pager control when one or more items are available.
        /// </summary>
        ShowWhenOneOrMore = 1,
        /// <summary>
        /// Render pager control when two or more items are available.
        /// </summary>
        ShowWhenTwoOrMore = 2
    }

    /// <summary>
    /// Position of the pager.
    /// </summary>
    public enum PagerPosition
    {
        /// <summary>
        /// No pager displayed.
        /// </summary>
        None = 0,
        /// <summary>
        /// Pager displayed at top of the control.
        /// </summary>
        Top = 1,
        /// <summary>
        /// Pager displayed at bottom of the control.
        /// </summary>
        Bottom = 2,
        /// <summary>
        /// Pager displayed at both the top and bottom of the control.
        /// </summary>
        TopAndBottom = 3
    }

    /// <summary>
    /// Ajax is 0, so it is the default of the enum. Display setter only sends a partial update
    /// under Ajax.
    /// </summary>
    public enum PostMode
    {
        /// <summary>
        /// The explicit values are shared with the client-side TEnums_PostMode.
        /// </summary>
        Ajax = 0, Page = 1
    }

    /// <summary>
    /// Controls behaviour of <see cref="TELLAVEL.Turbo.Controls.Repeater"/> when filtering entries (for paging and grouping as well).
    /// </summary>
    public enum RepeaterEntriesOperationMode
    {
        /// <summary>
        /// Determines ideal operation mode.
        /// </summary>
        Automatic = 0,
        /// <summary>
        /// Do all on the server.
        /// </summary>
        ServerOnly = 1,
        /// <summary>
        /// Do all on the client.
        /// </summary>
        ClientOnly = 2
    }

    /// <summary>
    /// Operator used for filtering repeater control.
    /// </summary>
    public enum RepeaterFilterOperator
    {
        /// <summary>
        /// Value of this and repeater's property are equal.
        /// </summary>
        Equals = 0,

        /// <summary>
        /// Value of this contains value of repeater's property (string comparison).
        /// </summary>
        Contains = 10,
        /// <summary>
        /// Value of this starts with value of repeater's property (string comparison).
        /// </summary>
        StartsWith = 11,
        /// <summary>
        /// Value of this ends with the value of repeater's property (string comparison).
        /// </summary>
        EndsWith = 12,

        /// <summary>
        /// Value of this is greater than the value of repeater's property (numeric value).
        /// </summary>
        Greater = 20,
        /// <summary>
        /// Value of this is greater or equal to the value of repeater's property (numeric value).
        /// </summary>
        GreaterOrEqual = 21,
        ///<summary>
        ///Value of this is less than the value of repeater's property (numeric value).
        ///</summary>
        Less = 22,
        /// <summary>
        /// Value of this is less or equal to the value of repeater's property (numeric value).
        /// </summary>
        LessOrEqual = 23
    }

    /// <summary>
    /// Mode that determines, if the control allows multiple rows.
    /// </summary>
    public enum TextBoxMode
    {
        /// <summary>
        /// Single line textbox.
        /// </summary>
        SingleLine,
        /// <summary>
        /// Multiple line textbox.
        /// </summary>
        MultiLine,
        /// <summary>
        /// Password text box.
        /// </summary>
        Password,
        /// <summary>
        /// Multiline box that expands while typing.
        /// </summary>
        ExpandableMultiLine

    }

    /// <summary>
    /// Determines node's position in the tree control.
    /// </summary>
    public enum TreeNodePosition
    {
        /// <summary>
        /// First root node.
        /// </summary>
        RootFirst = 0,
        /// <summary>
        /// Regular (not first, nor last) root node.
        /// </summary>
        RootRegular = 1,
        /// <summary>
        /// Last root node.
        /// </summary>
        RootLast = 2,
        /// <summary>
        /// Only root node.
        /// </summary>
        RootOnly = 3,
        /// <summary>
        /// First subnode of parent.
        /// </summary>
        SubFirst = 4,
        /// <summary>
        /// Regular (not first, nor last) subnode of parent.
        /// </summary>
        SubRegular = 5,
        /// <summary>
        /// Last subnode of parent.
        /// </summary>
        SubLast = 6,
        /// <summary>
        /// Only subnode of parent.
        /// </summary>
        SubOnly = 7
    }

    /// <summary>
    /// Gets the node type.
    /// </summary>
    public enum TreeNodeType
    {
        /// <summary>
        /// Hyper-link node.
        /// </summary>
        HyperLink=0,
        /// <summary>
        /// Selection node, no link at all.
        /// </summary>
        Selection,
        /// <summary>
        /// Template-containing data node.
        /// </summary>
        Template,
        /// <summary>
        /// Expansion (no link at all, click may be used for expanding).
        ///</summary>
        Expansion,
        /// <summary>
        /// Simple element with a checkbox next to displayed text.
        ///</summary>
        CheckBox
    }

    /// <summary>
    /// Comparison operator to be used for <see cref="TELLAVEL.Turbo.Controls.ValidationTarget"/>.
    /// </summary>
    public enum ValidationCompareOperator
    {
        /// <summary>
        /// First value must be equal with the second (when comparing, they are treated as string values).
        /// </summary>
        EqualText = 0,

        /// <summary>
        /// First value is equal with to the second.
        /// </summary>
        Equal = 11,
        /// <summary>
        /// First value is over the second.
        /// </summary>
        GreaterThan = 13,
        /// <summary>
        /// First value is greater or equal to the second.
        /// </summary>
        GreaterThanEqual = 14,

        /// <summary>
        /// First value is between first and the second.
        /// </summary>
        Between = 17,
        /// <summary>
        /// First value is between first or equal to the first or the second.
        /// </summary>
        BetweenOrEqual = 18,

        /// <summary>
        /// First value contains the second value.
        /// </summary>
        Contains = 21,
        /// <summary>
        /// First value is contained by the second value.
        /// </summary>
        IsContained = 23,

        /// <summary>
        /// First value is of given type.
        /// </summary>
        DataTypeCheck = 31
    }

    /// <summary>
    /// Determines wheter the value given in <see cref="TELLAVEL.Turbo.Controls.ValidationTarget"/> properties refer to the
    /// actual value, or the value is gained from the value of specified control.
    /// </summary>
    public enum ValidationValueUsage
    {
        /// <summary>
        /// First value is used as it is.
        /// </summary>
        FirstValue = 0,
        /// <summary>
        /// Second value is used as it is.
        /// </summary>
        SecondValue = 1,

        /// <summary>
        /// First value is the value of a control.
        /// </summary>
        FirstControl = 2,
        /// <summary>
        /// Second value is the value of a control.
        /// </summary>
        SecondControl = 3
    }

    /// <summary>
    /// Type of presentation when validation fails.
    /// </summary>
    public enum ValidatorDisplay
    {
        /// <summary>
        /// No client-side code generated.
        /// </summary>
        None,
        /// <summary>
        /// Validation works with generated page markup.
        /// </summary>
        Static,
        /// <summary>
        /// Validation displays a control dynamically.
        /// </summary>
        Dynamic
    }
}
