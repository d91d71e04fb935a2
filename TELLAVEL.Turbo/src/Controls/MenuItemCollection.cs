/*
 * Holds a menu's item tree and serializes it as a JSON array. Each item added through Add gets
 * this collection as its owner.
 */
using System.Web.UI;
using System.ComponentModel.Design;
using System.Web;
using TELLAVEL.Web.Utils;
using TELLAVEL.JSON;
using TELLAVEL.DotNetUtils;
using TELLAVEL.Turbo;

namespace TELLAVEL.Turbo.Controls
{
  public class MenuItemCollection : ControlOwnedSelfOwningComponentCollection<MenuItem, Menu>, IJsonCompatible
  {
    public void Add(MenuItem item)
    {
      base.Add(item);
      item._owner = this;
    }

    /// <summary>
    /// Walks the tree recursively. Each item's click is wired to the owning menu's Click event, and
    /// each item gets a path-style argument from its position. For example, with prefix m the third
    /// item gets m2 and its first child gets m2-0.
    /// </summary>
    internal void PrepareArguments(string p)
    {
      int i = 0;
      foreach (MenuItem item in this) {
        item._click.Set(Owner, "Click");
        item._argument = p + i;
        item._items.PrepareArguments(p + i + "-");
        i++;
      }
    }

    public bool IsDirty { get { return Count > 0; } }

    public void Serialize(JsonWriter jw)
    {
      this.SerializeArray(jw);
    }

    public void SerializeContents(JsonWriter jw)
    {
      foreach (MenuItem item in this)
        item.Serialize(jw);
    }

    public void Deserialize(IJsonReader jr)
    {
      this.DeserializeArray(jr);
    }

    public void DeserializeContent(IJsonReader jr, string propShortName)
    {
      // Each array element becomes a new MenuItem and goes through Add so its owner is set. The
      // property name is ignored.
      MenuItem item = new MenuItem();
      item.Deserialize(jr);
      Add(item);
    }
  }
}
