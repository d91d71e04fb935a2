using System.ComponentModel;
using TELLAVEL.DotNetUtils;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls
{
  // *********************************************************************
  //  PropertyBinding
  //
  /// <summary>
  /// Provides the class definition for PropertyBinding. This is used in Grid
  /// property-list binding implementation
  /// </summary>
  /// ********************************************************************/
  public class PropertyBinding : BaseBinding
  {
    // *********************************************************************
    //  PropertyBinding
    //
    /// <summary>
    /// Initializes a new instance of the PropertyBinding class
    /// </summary>
    /// ********************************************************************/
    public PropertyBinding()
      : base()
    {
      // An empty string is the default, which keeps IsDirty and serialisation from emitting "P".
      PropertyName = "";
    }



    // *********************************************************************
    //  PropertyName
    //
    /// <summary>
    /// Gets or sets the name of the property in the data item being bound
    /// </summary>
    /// ********************************************************************/
    [DefaultValue("")]
    public string PropertyName { get; set; }



    // *********************************************************************
    //  IsDirty
    //
    /// <summary>
    /// Gets a value indicating should the contents of this binding be serialized
    /// </summary>
    /// ********************************************************************/
    public override bool IsDirty
    {
      get 
      { 
        // The binding is dirty if any base setting is non-default or a property name is set.
        return base.IsDirty || !string.IsNullOrEmpty(PropertyName); 
      }
    }


    // *********************************************************************
    //  SerializeContents
    //
    /// <summary>
    /// Serializes the contents of this object
    /// </summary>
    /// ********************************************************************/
    public override void SerializeContents(JsonWriter jw)
    {
      // The base keys are written first, and "P" is added only when a property name is set.
      base.SerializeContents(jw);

      if(!string.IsNullOrEmpty(PropertyName))
      {
        jw.PropertyName("P");
        jw.Value(TPage.Current.PrepareScript(PropertyName));
      }
    }


    // *********************************************************************
    //  DeserializeContent
    //
    /// <summary>
    /// Deserializes a single value serialized inside this object
    /// </summary>
    /// ********************************************************************/
    public override void DeserializeContent(IJsonReader jr, string propShortName)
    {
      switch(propShortName)
      {
        case "P": PropertyName = (string)jr.Value; break;
        // Every key other than "P" is handled by the base class.
        default: base.DeserializeContent(jr, propShortName); break;
      }
    }
  }
}
