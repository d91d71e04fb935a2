namespace TELLAVEL.Turbo
{
  // *********************************************************************
  //  TurboRequestException
  //
  /// <summary>
  /// Base class for all exceptions that have to do with Turbo requests
  /// </summary>
  /// ********************************************************************/
  public class TurboRequestException : TurboException
  {
    /// <summary>
    /// Both constructors forward to the base exception.
    /// </summary>
    public TurboRequestException() {}
    public TurboRequestException(string message) : base(message) { }
  }
}
