using System;
using System.Web.UI;
using System.ComponentModel;
using TELLAVEL.DotNetUtils;

namespace TELLAVEL.Turbo.Controls
{
  // *********************************************************************
  //  BaseDataColumn
  //
  /// <summary>
  /// Represents a grid column that has data-binding capabilities
  /// </summary>
  /// ********************************************************************/
  public abstract class BaseDataColumn : BasePresetColumn
  {
    /// <summary>
    /// The binding object is created once and exposed read-only through Data, so markup fills its
    /// inner properties rather than replacing it.
    /// </summary>
    private FieldBinding _data = new FieldBinding();


    // *********************************************************************
    //  BaseDataColumn
    //
    /// <summary>
    /// Initializes a new instance of the BaseDataColumn class.
    /// </summary>
    /// ********************************************************************/
    public BaseDataColumn()
    {
      // These defaults match the DefaultValue attributes below, so the designer treats a fresh
      // column as unchanged.
      Required = false;
      RequiredErrorMessage = "Required";
      ValidationGroup = "";
      FilterOperator = RepeaterFilterOperator.Contains;
    }


    // *********************************************************************
    //  Data
    //
    /// <summary>
    /// Gets the data binding Field, strongly typed 
    /// </summary>
    /// ********************************************************************/
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public FieldBinding Data
    {
      get { return _data; }
    }


    // *********************************************************************
    //  Required
    //
    /// <summary>
    /// Gets or sets the value indicating is the filed in this column a required field
    /// </summary>
    /// ********************************************************************/
    [DefaultValue(false)]
    public bool Required { get; set; }


    // *********************************************************************
    //  RequiredErrorMessage
    //
    /// <summary>
    /// Gets or sets the error message to be displayed if entry is not valid. 
    /// </summary>
    /// ********************************************************************/
    [DefaultValue("Required")]
    public string RequiredErrorMessage { get; set; }


    // *********************************************************************
    //  ValidationGroup
    //
    /// <summary>
    /// Gets or sets the name of the validation group that this control belongs to.
    /// </summary>
    /// ********************************************************************/
    [DefaultValue("")]
    public string ValidationGroup { get; set; }



    // *********************************************************************
    //  ShowFilter
    //
    /// <summary>
    /// When set to TRUE, a filter (such as in Grid.ShowFilter) will be displayed
    /// for this column.
    /// </summary>
    /// ********************************************************************/
    [DefaultValue(null)]
    public bool? ShowFilter { get; set;}


    // *********************************************************************
    //  FilterExpression
    //
    /// <summary>
    /// Gets or sets the value indicating the column or expression on which
    /// to apply the filter.
    /// </summary>
    /// ********************************************************************/
    [DefaultValue(null)]
    public string FilterExpression { get; set; }


    // *********************************************************************
    //  FilterOperator
    //
    /// <summary>
    /// Gets or sets the operator to use to compare the filter value to the
    /// data in the repeater.
    /// </summary>
    /// ********************************************************************/
    [DefaultValue(RepeaterFilterOperator.Contains)]
    public RepeaterFilterOperator FilterOperator { get; set; }



    // *********************************************************************
    //  CreateHeader
    //
    /// <summary>
    /// Creates the header of this column, possible containing a filter
    /// </summary>
    /// ********************************************************************/
    public override void CreateHeader(Control container, Grid owner)
    {
      base.CreateHeader(container, owner);

      // Header filters get the "H" prefix and are appended after whatever the base header created.
      CreateFilter("H", c => container.Controls.Add(c));
    }



    // *********************************************************************
    //  CreateFooter
    //
    /// <summary>
    /// Creates the footer of this column, possible containing a filter
    /// </summary>
    /// ********************************************************************/
    public override void CreateFooter(Control container, Grid owner)
    {
      // The footer's filter gets the "F" prefix and comes before the footer's content, in its cell.
      var at = container.Controls.Count;
      base.CreateFooter(container, owner);

      CreateFilter("F", c => container.Controls.AddAt(at, c));
    }



    // *********************************************************************
    //  AreFiltersShown
    //
    /// <summary>
    /// Gets the value indicating should the filters be shown or not
    /// </summary>
    /// ********************************************************************/
    protected bool AreFiltersShown
    {
      get
      {
        // An explicit ShowFilter of true or false on the column wins. Only when it is null does
        // the owning grid's ShowFilters setting decide.
        return 
          (ShowFilter == true || !ShowFilter.HasValue && Owner.ShowFilters);
      }
    }



    // *********************************************************************
    //  OnInit
    //
    /// <summary>
    /// Runs when this column is initialized
    /// </summary>
    /// ********************************************************************/
    protected internal override void OnInit(EventArgs e)
    {
      base.OnInit(e);

      // Header text, sort expression and filter expression are derived only when a field is bound,
      // and only if each one is still empty and the grid allows it.
      if(!string.IsNullOrEmpty(Data.Field))
      {
        if(string.IsNullOrEmpty(Header.Text) && Owner.AutoSetHeaderText)
        {
          // Empty segments are dropped, so "Customer..Name" and "Customer.Name" both give the
          // words "Customer" and "Name" before they are joined with spaces and capitalised.
          string[] t = Data.Field.Split(new string[] { "." }, StringSplitOptions.RemoveEmptyEntries);
          Header.Text = t.GetJoinedString(" ",false,s=>s).Capitalize();
        }

        if(string.IsNullOrEmpty(SortExpression) && Owner.AutoSetSortExpression)
        {
          SortExpression = Data.Field;
        }

        if(string.IsNullOrEmpty(FilterExpression) && Owner.AutoSetFilterExpression)
        {
          FilterExpression = Data.Field;
        }
      }
    }



    // *********************************************************************
    //  CreateFilter
    //
    /// <summary>
    /// Creates a filter asscociated with this column and using the specified
    /// ID prefix. The filter is (optionally) added via the specified delegate
    /// implementation.
    /// </summary>
    /// ********************************************************************/
    protected virtual void CreateFilter(string idPrefix, Action<Control> addFilterControl)
    {
      // Nothing is created when filters are hidden, so the delegate is never called in that case.
      if(AreFiltersShown)
      {
        // The ID combines the grid ID, the prefix, "F" and the column's index in the grid. For
        // grid "g1", header prefix and column 2 this gives "g1_HF2", so header and footer filters
        // of the same column do not collide.
        TextBox tb = new TextBox()
        {
          ID = string.Format("{0}_{1}F{2}",Owner.ID,idPrefix,Owner.Columns.IndexOf(this)),
        };

        // When the text changes on the client, it runs the grid's filter script for this column's
        // expression and operator.
        tb.ValueChanged.Client = Owner.GetFilterScript(FilterExpression,FilterOperator,Owner.ClientUrlFiltering);
        addFilterControl(tb);
      }
    }


  }
}
