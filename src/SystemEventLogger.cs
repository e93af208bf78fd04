/*
 * Sends log events to the Windows event log under an application source, and registers that source
 * in the named log at construction if it is missing. Log levels from the base logger are mapped to
 * event entry types. The level-based path discards any write failure, while the public overload
 * with an event ID lets failures pass to the caller.
 */
using System;
using System.Diagnostics;

namespace CommonLib
{
    public class SystemEventLogger: SimpleLoggerBase
    {
        readonly EventLog eventLog;

        public SystemEventLogger(string appName, string logName, LogLevel maxlevel)
            :
            base(maxlevel)
        {
            eventLog = new EventLog();
            // Registering a source needs enough rights on the machine; once the source exists,
            // later runs skip this step.
            if (!EventLog.SourceExists(appName))
                EventLog.CreateEventSource(appName, logName);

            eventLog.Source = appName;

        }

        /// <summary>
        /// Write an event to logger with a specified type and ID
        /// </summary>
        /// <param name="contents">an event message</param>
        /// <param name="eventType">Specify one of the EventLogEntryType object values</param>
        /// <param name="eventID">an Application-specific event identifier</param>
        public void WriteEvent(string contents, EventLogEntryType eventType, int eventID)
        {
            eventLog.WriteEntry(contents, eventType, eventID);
        }

        private void WriteEvent(string contents, EventLogEntryType eventType)
        {
            try
            {
                eventLog.WriteEntry(contents, eventType);
            }
            catch (Exception)
            {}
        }

        static private EventLogEntryType Convert(LogLevel level)
        {
            switch (level)
            {
                case LogLevel.Debug:
                case LogLevel.Information:
                    return EventLogEntryType.Information;
                case LogLevel.Error:
                    return EventLogEntryType.Error;
                // Any level other than Debug, Information or Error is written as Warning.
                default:
                    return EventLogEntryType.Warning;
                
            }
        }

        protected override void WriteEvent(string contents, LogLevel eventType)
        {
            WriteEvent(contents, Convert(eventType));
        }
    }
}
