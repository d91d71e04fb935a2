/*
 * String converter that offers control IDs as standard values, as listed by a new instance of the
 * lister type T.
 */
using System.ComponentModel;
using TELLAVEL.Turbo.Controls;
using System.Web.UI;

namespace TELLAVEL.Turbo.Design
{
  /// <summary>
  /// A type converter that lists control IDs.
  /// </summary>
  /// <typeparam name="T">The control ID lister is expected to list controls of this type.</typeparam>
  public class ControlIdConverter<T> : StringConverter where T: BaseControlIdLister, new()
  {
    /// <summary>
    /// The owner is the edited control, or the Owner of an ISubComponent. IDs are listed only when
    /// the owner has a page, and an empty list falls back to the base values.
    /// </summary>
    public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
    {
       if (context != null)
       {
         Control owner = context.Instance as Control;
         if (owner == null)
         {
           ISubComponent<TControl> subComponent = context.Instance as ISubComponent<TControl>;
           if (subComponent != null)
             owner = subComponent.Owner;
         }
         if (owner != null && owner.Page != null)
         {
           string[] controlsInList = new T().GetControlIdList(owner);
           if (controlsInList.Length > 0)
             return new StandardValuesCollection(controlsInList);
         }
       }
       return base.GetStandardValues(context);
    }

    /// <summary>
    /// Not exclusive, so any typed value is accepted besides the listed IDs.
    /// </summary>
    public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) { return false; }

    public override bool GetStandardValuesSupported(ITypeDescriptorContext context) { return true; }
  }
}
