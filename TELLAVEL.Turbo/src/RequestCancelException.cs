/*
 * Exception type with no message or extra data; only its type carries meaning.
 */
using System;

namespace TELLAVEL.Turbo
{
    public class RequestCancelException : Exception
    {
        public RequestCancelException()
            : base()
        {
        }
    }
}
