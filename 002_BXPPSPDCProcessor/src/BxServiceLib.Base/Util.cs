using System.Diagnostics;

namespace BxServiceLib.Base
{
    public static class Util
    {
        /// <summary>Writes an entry to the Application event log under the given source, creating the source when missing.</summary>
        public static void LogEventToEventLog(string source, string message, EventLogEntryType type)
        {
            if (!EventLog.SourceExists(source)) EventLog.CreateEventSource(source, "Application");
            EventLog.WriteEntry(source, message, type);
        }
    }
}
