namespace TELLAVEL.Turbo.Controls
{
  // *********************************************************************
  //  ControlReferenceGroup
  //
  /// <summary>
  /// Provides a collection of reference to TControl objects
  /// </summary>
  /// ********************************************************************/
  public class ControlReferenceGroup : BaseControlReferenceGroup
  {
    /// <summary>
    /// No members are added here; everything is inherited from the base group.
    /// </summary>
    public ControlReferenceGroup()
    {
    }

  }
}
