/*
 * Exception for initialization failures, derived from TurboException.
 */
namespace TELLAVEL.Turbo
{
    public class TurboInitException : TurboException
    {
        public TurboInitException()
        { }

        public TurboInitException(string message)
            : base(message)
        { }
    }
}
