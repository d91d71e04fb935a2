using System;
using System.Web.UI;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace TELLAVEL.Turbo.Controls
{
  // *********************************************************************
  //  TextBoxColumn
  //
  /// ********************************************************************/
  public class TextBoxColumn : BaseDataColumn
  {
    // *********************************************************************
    //  TextBoxColumn
    //
    /// ********************************************************************/
    public TextBoxColumn()
      : base()
    {
      // Validate adds a data-type check against Data.StoringType. Required is handled separately.
      Validate = false;
    }

    // *********************************************************************
    //  Validate
    //
    /// ********************************************************************/
    [DefaultValue(false)]
    public bool Validate { get; set; }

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
        // The label's default ID is "lbl" plus the field name with non-word characters stripped.
        ViewControl.Id = "lbl" + Regex.Replace(Data.Field, "[^\\w]", "");
      }

      Label l = new Label()
      {
        ID = ViewControl.Id,
        CssClass = ViewControl.CssClass,
      };

      l.Data.Set(Data);
      l.Attributes["style"] = ViewControl.Style;

      container.Controls.Add(l);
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
        // The edit box's default ID is "txt" plus the sanitised field name. Validator IDs are
        // built from this ID.
        EditControl.Id = "txt" + Regex.Replace(Data.Field, "[^\\w]", "");
      }

      TextBox tb = new TextBox()
      {
        ID = EditControl.Id,
        CssClass = EditControl.CssClass,
      };

      tb.Data.Set(Data);
      tb.Attributes["style"] = EditControl.Style;


      container.Controls.Add(tb);

      // Validators are added after the textbox and point to it by ID.
      CreateValidators(container, tb);
    }



    // *********************************************************************
    //  CreateValidators
    //
    /// <summary>
    /// Creates / associates validators with the field object
    /// </summary>
    /// ********************************************************************/
    protected void CreateValidators(Control container, Control field)
    {
      if(Required)
      {
        // For example, field "txtName" gets the required validator "reqvtxtName".
        RequiredValidator v = new RequiredValidator()
        {
          ID = "reqv"+field.ID,
          ValidatedControlId = field.ID,
          InlineMessage = RequiredErrorMessage,
          Group = ValidationGroup,
        };

        container.Controls.Add(v);
      }

      if(Validate)
      {
        // The data-type check uses the column's StoringType and the same error message as the
        // required check.
        CompareValidator v = new CompareValidator()
        {
          ID = "compv"+field.ID,
          ValidatedControlId = field.ID,
          InlineMessage = RequiredErrorMessage,
          Group = ValidationGroup,
          Operator = ValidationCompareOperator.DataTypeCheck,
          Type = Data.StoringType,
        };

        container.Controls.Add(v);
      }
    }

  }
}
