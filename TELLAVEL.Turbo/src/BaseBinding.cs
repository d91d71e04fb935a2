using System;
using System.ComponentModel;
using System.Linq;
using TELLAVEL.JSON;
using TELLAVEL.DotNetUtils;
using System.Web.UI;

namespace TELLAVEL.Turbo
{
  // *********************************************************************
  //  BaseBinding
  //
  /// <summary>
  /// Provides the base class for data and property binding. Defines the final
  /// implementation of different types of bindings
  /// </summary>
  /// ********************************************************************/
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public abstract class BaseBinding :
    IJsonCompatible
  {
    // *********************************************************************
    //  BaseBinding
    //
    /// <summary>
    /// Intializes all members to default state
    /// </summary>
    /// ********************************************************************/
    public BaseBinding()
    {
      // These defaults are the same values that IsDirty and SerializeContents treat as "not set",
      // so a fresh binding serialises to nothing.
      Field = "";
      Format = "";
      Direction = DataDirection.Both;
      StoringType = ValidationDataType.String;
      BindingType = ValidationDataType.String;
    }


    /// <summary>
    /// A binding counts as present only when it names a field.
    /// </summary>
    public virtual bool Anything { get { return !string.IsNullOrEmpty(Field); } }



    // *********************************************************************
    //  Field
    //
    /// <summary>
    /// Gets or sets the dot-delimited value containing the property on which the
    /// binding is performed or the XPath/dot-delimited value of the field in the code-behind class
    /// </summary>
    /// ********************************************************************/
    [NotifyParentProperty(true)]
    [DefaultValue("")]
    public string Field { get; set; }

    
    // *********************************************************************
    //  Direction
    //
    /// <summary>
    /// Gets or sets the direction of the data binding, eg: Both, Server or Client only binding
    /// </summary>
    /// ********************************************************************/
    [NotifyParentProperty(true)]
    [DefaultValue(DataDirection.Both)]
    public DataDirection Direction { get; set; }


    // *********************************************************************
    //  BindingType
    //
    /// <summary>
    /// Gets or sets the value indicating the data type to be used for data conversion
    /// from server to client and vice-versa.
    /// </summary>
    /// <remarks>Specifies what will the type of the value stored in the code behind global variable be</remarks>
    [DefaultValue(ValidationDataType.String)]
    [NotifyParentProperty(true)]
    public ValidationDataType BindingType { get; set; }


    // *********************************************************************
    //  StoringType
    //
    /// <summary>
    /// Gets or sets the value indicating the binding/storing type of this FieldBinding
    /// </summary>
    /// <remarks>Defines the how the value of the control will be stored on server side, eg to a string, int, double etc.</remarks>
    /// ********************************************************************/
    [NotifyParentProperty(true)]
    [DefaultValue(ValidationDataType.String)]
    public ValidationDataType StoringType { get; set; }


    // *********************************************************************
    //  Format
    //
    /// <summary>
    /// Gets or sets the format in which the data will be stored or bound
    /// </summary>
    /// ********************************************************************/
    [NotifyParentProperty(true)]
    [DefaultValue("")]
    public string Format { get; set; }


    /// <summary>
    /// This copies every binding setting from the given field binding.
    /// </summary>
    public virtual void Set(FieldBinding f)
    {
      Field = f.Field;
      Direction = f.Direction;
      StoringType = f.StoringType;
      BindingType = f.BindingType;
      Format = f.Format;
    }


    // *********************************************************************
    //  IsDirty
    //
    /// <summary>
    /// Gets a value indicating should the contents of this binding be serialized
    /// </summary>
    /// ********************************************************************/
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public virtual bool IsDirty 
    { 
      get 
      { 
        // This must list the same properties as SerializeContents, so that a binding is marked
        // dirty exactly when it would write something.
        return !string.IsNullOrEmpty(Field) ||
              !string.IsNullOrEmpty(Format) ||
              Direction != DataDirection.Both ||
              StoringType != ValidationDataType.String ||
              BindingType != ValidationDataType.String; 
      } 
    }


    // *********************************************************************
    //  Serialize
    //
    /// <summary>
    /// Serializes a FieldBinding object
    /// </summary>
    /// ********************************************************************/
    public void Serialize(JsonWriter jw)
    {
      this.SerializeObject(jw);
    }


    // *********************************************************************
    //  SerializeContents
    //
    /// <summary>
    /// Serializes the contents of a FieldBinding object
    /// </summary>
    /// ********************************************************************/
    public virtual void SerializeContents(JsonWriter jw)
    {
      // Only non-default values are written, under single-letter keys, to keep the JSON short. For
      // example, a binding with only Field "Name" writes {"F": ...}.
      if(!string.IsNullOrEmpty(Field))
      {
        jw.PropertyName("F");
        // The field path is passed through PrepareScript on the current page before it is written.
        jw.Value(TPage.Current.PrepareScript(Field));
      }

      if(!string.IsNullOrEmpty(Format))
      {
        jw.PropertyName("O");
        jw.Value(Format);
      }

      if(Direction != DataDirection.Both)
      {
        jw.PropertyName("D");
        jw.Value(Direction);
      }

      if(StoringType != ValidationDataType.String)
      {
        jw.PropertyName("S");
        jw.Value(StoringType);
      }

      if(BindingType != ValidationDataType.String)
      {
        jw.PropertyName("B");
        jw.Value(BindingType);
      }
    }


    // *********************************************************************
    //  Deserialize
    //
    /// <summary>
    /// Deserializes a field binding
    /// </summary>
    /// ********************************************************************/
    public void Deserialize(IJsonReader jr)
    {
      this.DeserializeObject(jr);
    }


    // *********************************************************************
    //  DeserializeContent
    //
    /// <summary>
    /// Deserializes the contents of a FieldBinding object
    /// </summary>
    /// ********************************************************************/
    public virtual void DeserializeContent(IJsonReader jr,string propShortName)
    {
      // Property names that are not recognised are silently ignored.
      switch(propShortName)
      {
        case "F": 
          Field = (string)jr.Value; 
          break;
        
        case "O":
          Format = (string)jr.Value;
          break;

        case "S":
          // JSON numbers arrive as long, so they are unboxed to long and then narrowed to the
          // enum's int.
          StoringType = (ValidationDataType) (int) (long) jr.Value;
          break;

        case "B":
          BindingType = (ValidationDataType) (int) (long) jr.Value;
          break;

        case "D":
          Direction = (DataDirection) (int) (long) jr.Value;
          break;
      }
    }
  }


 
}
