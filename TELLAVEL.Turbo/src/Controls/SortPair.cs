using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;

namespace TELLAVEL.Turbo.Controls
{
  // *********************************************************************
  //  CLASS: SortPair
  //
  /// <summary>
  /// Represents a sort expression/direction which is associated with a sort control
  /// </summary>
  /// ********************************************************************/
  [Bindable(false)]
  public class SortPair : BaseSpecialControlNoId
  {
    /// <summary>
    /// This holds both the configured ID strings and the resolved controls they refer to.
    /// </summary>
    private MultiControlValue<Control> _sortControls;

    public SortPair()
    {
      _sortControls = new MultiControlValue<Control>(this);
    }


    // *********************************************************************
    //  Expression
    //
    /// <summary>
    /// Gets or sets the sort expression to be used for this sort pair
    /// </summary>
    /// ********************************************************************/
    [DefaultValue(null)]
    public string Expression { get; set; }



    // *********************************************************************
    //  UrlName
    //
    /// <summary>
    /// Gets or sets the name that the Expression will be mapped to in case
    /// url sorting is enabled.
    /// </summary>
    /// ********************************************************************/
    [DefaultValue(null)]
    public string UrlName { get; set; }


    // *********************************************************************
    //  SortControlIds
    //
    /// <summary>
    /// Gets the ids of the TControl to be used as a sort control for this SortPair
    /// </summary>
    /// ********************************************************************/
    [TypeConverter(typeof(MultiStringConverter))]
    [Editor(typeof(TELLAVEL.Turbo.Design.ControlIdCollectionEditor<TELLAVEL.Turbo.Design.SorterControlIdLister>),
      typeof(System.Drawing.Design.UITypeEditor))]
    public IList<string> SortControlIds
    {
      get
      {
        return _sortControls.IdList;
      }
      set
      {
        // The setter replaces the contents of the existing list instead of swapping the instance,
        // so IdList keeps its identity.
        _sortControls.IdList.Clear();
        _sortControls.IdList.AddRange(value);
      }
    }


    // *********************************************************************
    //  SortControls
    //
    /// <summary>
    /// Gets the resolved collection of TControl's to be used as sort controllers
    /// </summary>
    /// ********************************************************************/
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public List<Control> SortControls
    {
      get { return _sortControls.ControlList; }
    }


    /// <summary>
    /// Two pairs are equal when their Expression strings match exactly. Sort controls and UrlName
    /// are ignored, and two null expressions count as equal.
    /// </summary>
    public bool Equals(SortPair that)
    {
      if(that == null) return false;
      return string.Equals(Expression,that.Expression);
    }


    public override bool Equals(object obj)
    {
      if(obj is SortPair) return Equals((SortPair)obj);
      // For anything other than a SortPair, the base equality is used.
      return base.Equals(obj);
    }


  }
}
