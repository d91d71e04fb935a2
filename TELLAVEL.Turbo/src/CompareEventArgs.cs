using System;

namespace TELLAVEL.Turbo
{
  // *********************************************************************
  //  CompareEventArgs
  //
  /// <summary>
  /// Provides data for the comparison event performed server-side
  /// </summary>
  /// ********************************************************************/
  public class CompareEventArgs : EventArgs
  {
    /// <summary>
    /// The operands are set only through the constructor. Result is left for the event handler to
    /// fill in.
    /// </summary>
    private object _x;
    private object _y;


    // *********************************************************************
    //  CompareEventArgs
    //
    /// <summary>
    /// Initializes a new instance of CompareEventArgs class
    /// </summary>
    /// ********************************************************************/
    public CompareEventArgs(object x, object y)
    {
      _x = x;
      _y = y;
    }



    // *********************************************************************
    //  X
    //
    /// <summary>
    /// Gets the first operand to be compared
    /// </summary>
    /// ********************************************************************/
    public object X { get { return _x; } }


    // *********************************************************************
    //  Y
    //
    /// <summary>
    /// Gets the second operand to be compared
    /// </summary>
    /// ********************************************************************/
    public object Y { get { return _y; } }


    // *********************************************************************
    //  Result
    //
    /// <summary>
    /// Gets or sets the result of the comparison
    /// </summary>
    /// ********************************************************************/
    public int Result { get; set; }
  }
}
