using System;
using System.IO;

namespace TELLAVEL.Turbo
{
    /// <summary>
    /// Provides extension methods for <see cref="TextWriter"/> class.
    /// </summary>
    public static class _TextWriter_Extensions
    {
        /// <summary>
        /// Writes a script with prepared links.
        /// </summary>
        /// <param name="This">Text writer.</param>
        /// <param name="format">Format to write.</param>
        /// <param name="args">Format arguments.</param>
        public static void WriteScript(this TextWriter This, string format, params object[] args)
        {
            // This needs a current TPage, because the formatted script is passed through it. Note
            // that braces in the script that are not placeholders must be doubled in format.
            This.Write(TPage.Current.PrepareScript(String.Format(format, args)));
        }
    }
}
