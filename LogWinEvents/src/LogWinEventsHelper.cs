using System;
using System.Diagnostics;

namespace LogWinEvents
{
    /// <summary>
    /// Writes the program's messages to the Application event log under the source set in
    /// LogSourceName (the service sets "ICLWebService").
    /// </summary>
    public static class LogWinEventsHelper
    {
        private const string LogName = "Application";

        private static string _logSourceName = "ICLWebService";

        /// <summary>
        /// The event source the entries are written under; it is registered on first use.
        /// </summary>
        public static string LogSourceName
        {
            get
            {
                return _logSourceName;
            }
            set
            {
                _logSourceName = value;
            }
        }

        public static void LogErrorMessage(string message)
        {
            WriteEntry(message, EventLogEntryType.Error);
        }

        public static void LogWarningMessage(string message)
        {
            WriteEntry(message, EventLogEntryType.Warning);
        }

        public static void LogInformationMessage(string message)
        {
            WriteEntry(message, EventLogEntryType.Information);
        }

        private static void WriteEntry(string message, EventLogEntryType entryType)
        {
            if (!EventLog.SourceExists(_logSourceName))
            {
                EventLog.CreateEventSource(_logSourceName, LogName);
            }

            EventLog.WriteEntry(_logSourceName, message ?? string.Empty, entryType);
        }
    }
}
