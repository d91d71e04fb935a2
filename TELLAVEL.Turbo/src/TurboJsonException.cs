/*
 * JSON-related TurboException, created with or without a message. PCRepeaterEntries throws it when
 * it meets an array it cannot deserialize.
 */
namespace TELLAVEL.Turbo
{
    public class TurboJsonException : TurboException
    {
        public TurboJsonException()
            : base()
        {

        }

        public TurboJsonException(string message)
            : base(message)
        {

        }
    }
}
