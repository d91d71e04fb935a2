using System;
using System.Web.UI;
using System.Text.RegularExpressions;

namespace TELLAVEL.Turbo.Controls
{
  // *********************************************************************
  //  CLASS: HiddenColumn
  //
  /// <summary>
  /// Use the class to represent columns in your grids that need to store
  /// information but not be displayed. 
  /// </summary>
  /// ********************************************************************/
  public class HiddenColumn : BaseDataColumn
  {

    // *********************************************************************
    //  HiddenColumn
    //
    /// <summary>
    /// Creates a new instance of the HiddenColumn class
    /// </summary>
    /// ********************************************************************/
    public HiddenColumn()
    {
      // A hidden column keeps its bound value in the row but renders no visible cell, header or
      // footer.
      ViewCell.Visible = false;
      EditCell.Visible = false;
      Header.Visible = false;
      Footer.Visible = false;
    }


    // *********************************************************************
    //  CreateViewItem
    //
    /// <summary>
    /// Creates the view item in RowTemplate with ID being a valid HTML identifier
    /// for the value of the field parameter if it's not already set explicitly.
    /// </summary>
    /// ********************************************************************/
    public override void CreateViewItem(Control container, Grid owner)
    {
      if(string.IsNullOrEmpty(ViewControl.Id))
      {
        // Non-word characters are stripped from the field path to form an HTML-safe ID. For
        // example, "Order.Id" becomes "hidOrderId".
        ViewControl.Id = "hid" + Regex.Replace(Data.Field,"[^\\w]","");
      }

      Hidden h = new Hidden() { ID = ViewControl.Id };
      // The hidden control copies this column's binding so that it carries the same field both to
      // and from the client.
      h.Data.Set(Data);

      container.Controls.Add(h);
    }



    // *********************************************************************
    //  CreateEditItem
    //
    /// <summary>
    /// Creates the edit item in RowTemplate with ID being a valid HTML identifier
    /// for the value of the field parameter if it's not already set explicitly.
    /// </summary>
    /// ********************************************************************/
    public override void CreateEditItem(Control container, Grid owner)
    {
      if(string.IsNullOrEmpty(EditControl.Id))
      {
        // Edit and view items derive the same default ID, "hid" plus the sanitised field name.
        EditControl.Id = "hid" + Regex.Replace(Data.Field,"[^\\w]","");
      }


      Hidden h = new Hidden() { ID = EditControl.Id };
      h.Data.Set(Data);

      container.Controls.Add(h);
    }
  }
}
