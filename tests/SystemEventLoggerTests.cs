/*
 * Points Mono's event log at a local store in a fresh temporary folder and checks
 * SystemEventLogger against that store. The tests check that the source is created on the first
 * write, that each level maps to an event entry type, and that WriteEvent passes its own type and
 * id. Entries are read back through a new EventLog on the test log.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace CommonLib.Tests
{
    public class SystemEventLoggerTests : IDisposable
    {
        private const string Source = "CommonLibTests";
        private const string LogName = "CommonLibTestLog";
        private readonly string folder = Path.Combine(Path.GetTempPath(), "CommonLibTests" + Guid.NewGuid());

        public SystemEventLoggerTests()
        {
            // Mono's own local event log store, in a folder of this test's.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + folder);
        }

        public void Dispose()
        {
            // Clearing the variable stops later tests from using the store that is deleted next.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        private static EventLogEntry[] Entries()
        {
            using (var log = new EventLog(LogName))
                return log.Entries.Cast<EventLogEntry>().ToArray();
        }

        [Fact]
        public void LevelEventsAreWrittenWithTheirEntryTypeToANewSource()
        {
            // The store is new for each test instance, so the source cannot exist yet.
            Assert.False(EventLog.SourceExists(Source));

            var logger = new SystemEventLogger(Source, LogName, LogLevel.Debug);
            logger.Debug("debug");
            logger.Information("information");
            logger.Warning("warning");
            logger.Error("error");

            Assert.True(EventLog.SourceExists(Source));
            var entries = Entries();
            Assert.Equal(new[] { "debug", "information", "warning", "error" }, entries.Select(entry => entry.Message));
            // Debug and Information both become Information entries, since there is no lower entry
            // type.
            Assert.Equal(new[] { EventLogEntryType.Information, EventLogEntryType.Information,
                                 EventLogEntryType.Warning, EventLogEntryType.Error },
                         entries.Select(entry => entry.EntryType).ToArray());
            Assert.All(entries, entry => Assert.Equal(Source, entry.Source));
        }

        [Fact]
        public void WriteEventWritesItsOwnTypeAndId()
        {
            // The logger's maximum level is Error, yet the audit entry is written with the given
            // type and id.
            new SystemEventLogger(Source, LogName, LogLevel.Error).WriteEvent("audit", EventLogEntryType.SuccessAudit, 42);

            var entry = Entries().Single();
            Assert.Equal("audit", entry.Message);
            Assert.Equal(EventLogEntryType.SuccessAudit, entry.EntryType);
            Assert.Equal(42, entry.InstanceId);
        }
    }
}
