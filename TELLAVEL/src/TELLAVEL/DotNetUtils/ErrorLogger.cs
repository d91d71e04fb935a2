/*
 * Writes messages and exceptions to the Windows event log, registering the event source under the
 * given log first whenever it does not yet exist. The overloads without log and source names read
 * the static LogName and Source at each call, so those must be set before using them.
 */
using System;
using System.Diagnostics;

namespace TELLAVEL.DotNetUtils
{
    public class ErrorLogger
    {
        public static string LogName { get; set; }
        public static string Source { get; set; }
        private static void EnsureSource(string logName, string source)
        {
            if (!EventLog.SourceExists(source))
            {
                EventLog.CreateEventSource(source, logName);
            }
        }

        public static void Log(Exception ex)
        {
            Log(LogName, Source, ex);
        }

        public static void Log(EventLogEntryType type, string message)
        {
            Log(LogName, Source, type, message);
        }

        public static void Log(string logName, string source,  EventLogEntryType type, string message)
        {
            EnsureSource(logName, source);
            EventLog.WriteEntry(source, message, type);
        }
        public static void Log(string logName, string source, Exception ex)
        {
            // Exceptions become Error entries whose text is ex.ToString(), so the type, message
            // and stack trace are all recorded.
            Log(logName, source, EventLogEntryType.Error, ex.ToString());
        }


    }
}
