/*
 * Exception type for this library, with one constructor that takes no message and one that takes a
 * message.
 */
using System;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using TELLAVEL.Win.Utils.Design;
using TELLAVEL.Win.Utils;
using TELLAVEL.DotNetUtils;
using TELLAVEL.Turbo.Controls;

namespace TELLAVEL.Turbo
{
    public class TurboException : Exception
    {
        public TurboException()
        {
        }
        public TurboException(String message)
            : base(message)
        {
        }
    }

}
