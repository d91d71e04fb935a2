using TELLAVEL.DotNetUtils;
using System.Web.UI;
using TELLAVEL.Web.Utils;
using TELLAVEL.JSON;

namespace TELLAVEL.Turbo.Controls
{
  // *********************************************************************
  //  Class: NodeTemplateCollection
  //
  /// <summary>
  /// Provides strongly typed ClientTemplateCollection variation for
  /// grid node templates.
  /// </summary>
  /// ********************************************************************/
  public class NodeTemplateCollection : VList<NodeTemplate>, IJsonSerializable
  {
    public NodeTemplateCollection() {}


    // *********************************************************************
    //  IsDirty
    //
    /// <summary>
    /// Gets the value indicating is the contents of this collection serialize-able
    /// </summary>
    /// ********************************************************************/
    public bool IsDirty
    {
      // The collection is written out only when it holds at least one template.
      get { return Count > 0; }
    }


    // *********************************************************************
    //  Serialize
    //
    /// <summary>
    /// Serializes this collection of templates
    /// </summary>
    /// ********************************************************************/
    public void Serialize(JsonWriter jw)
    {
      // SerializeArray wraps the output of SerializeContents in a JSON array.
      this.SerializeArray(jw);
    }


    // *********************************************************************
    //  SerializeContents
    //
    /// <summary>
    /// Serializes the the contents of this collection as a JSON array
    /// </summary>
    /// ********************************************************************/
    public void SerializeContents(JsonWriter jw)
    {
      // Each template writes itself in turn, so the array keeps the list order.
      foreach(var item in this)
      {
        item.Serialize(jw);
      }
    }
  }
}
