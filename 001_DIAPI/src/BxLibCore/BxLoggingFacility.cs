using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;

namespace BxLibCore
{
    /// <summary>
    /// Writes log entries as lines of a format with the placeholders {TIME}, {LEVEL} and {MESSAGE}: to a file once
    /// InitLoggerForFileLogging was called, else to the trace listeners. Entries below the level setting are left out.
    /// </summary>
    public class BxLoggingFacility
    {
        public enum LogLevelSettingsEnum
        {
            None = 0,
            Error = 1,
            Warning = 2,
            Information = 3,
            Debug = 4
        }

        #region Variables
        private readonly object myLock = new object();
        private string myFileName;
        private string myFormat = "[{TIME}] {LEVEL} - {MESSAGE}";
        private LogLevelSettingsEnum myLevel = LogLevelSettingsEnum.Information;
        #endregion

        public BxLoggingFacility()
        {
        }

        /// <summary>Logs to the file name + ".log" in the directory (created when missing).</summary>
        public void InitLoggerForFileLogging(string directory, string name, string format, LogLevelSettingsEnum level)
        {
            Directory.CreateDirectory(directory);
            lock (myLock)
            {
                myFileName = Path.Combine(directory, name + ".log");
                if (!string.IsNullOrEmpty(format)) myFormat = format;
                myLevel = level;
            }
        }

        public void Log(EventLogEntryType type, string message)
        {
            if ((int)myLevel < (int)LevelOf(type)) return;
            string line = myFormat.Replace("{TIME}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture))
                .Replace("{LEVEL}", type.ToString()).Replace("{MESSAGE}", message);
            lock (myLock)
            {
                if (myFileName == null) Trace.WriteLine(line);
                else File.AppendAllText(myFileName, line + Environment.NewLine, Encoding.UTF8);
            }
        }

        /// <summary>An entry from a source (e.g. a method name) with up to eight context values, a message and an exception;
        /// the context values and the exception that are given follow the message.</summary>
        public void Log(EventLogEntryType type, string source, object context1, object context2, object context3, object context4,
            object context5, object context6, object context7, object context8, string message, Exception exception)
        {
            StringBuilder text = new StringBuilder();
            if (!string.IsNullOrEmpty(source)) text.Append(source).Append(": ");
            text.Append(message);
            object[] context = { context1, context2, context3, context4, context5, context6, context7, context8 };
            string given = string.Join(", ", Array.FindAll(context, c => c != null));
            if (given.Length > 0) text.Append(" [").Append(given).Append(']');
            if (exception != null) text.Append(Environment.NewLine).Append(exception);
            Log(type, text.ToString());
        }

        private static LogLevelSettingsEnum LevelOf(EventLogEntryType type)
        {
            switch (type)
            {
                case EventLogEntryType.Error: return LogLevelSettingsEnum.Error;
                case EventLogEntryType.Warning:
                case EventLogEntryType.FailureAudit: return LogLevelSettingsEnum.Warning;
                default: return LogLevelSettingsEnum.Information;
            }
        }
    }
}
