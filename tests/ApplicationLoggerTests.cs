/*
 * Checks the static ApplicationLogger. After Initialize with a logger, every static call is
 * forwarded to that logger with any format arguments applied, and with no logger the calls do
 * nothing. Initialize with a level, with or without a path, creates a file logger, installs it as
 * ApplicationLogger.Logger and writes a first event. Dispose resets the shared logger to none and
 * removes the temporary folder, so no test depends on another test's logger.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

// ApplicationLogger, Console.Out and MONO_EVENTLOG_TYPE are process-wide: the test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CommonLib.Tests
{
    public class ApplicationLoggerTests : IDisposable
    {
        /// <summary>
        /// Records each call as "Kind:contents", and an exception by its message alone, so the
        /// order of calls and the overload that was reached can be compared.
        /// </summary>
        private class RecordingLogger : ISimpleLogger
        {
            public readonly List<string> Events = new List<string>();

            public void Log(string contents) { Events.Add("Log:" + contents); }
            public void Log(Exception contents) { Events.Add("Exception:" + contents.Message); }
            public void Warning(string contents) { Events.Add("Warning:" + contents); }
            public void Error(string contents) { Events.Add("Error:" + contents); }
            public void Information(string contents) { Events.Add("Information:" + contents); }
            public void Debug(string contents) { Events.Add("Debug:" + contents); }
        }

        private readonly string folder = Path.Combine(Path.GetTempPath(), "CommonLibTests" + Guid.NewGuid());

        public void Dispose()
        {
            // The cast makes the null pick the ISimpleLogger overload, and clearing the logger
            // keeps the shared logger from pointing at a file that is about to be deleted.
            ApplicationLogger.Initialize((ISimpleLogger)null);
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        /// <summary>
        /// Plain and format forms of each static method, plus Log with an exception: eleven calls
        /// whose expected events are listed below in the same order.
        /// </summary>
        private static readonly Action[] Calls =
        {
            () => ApplicationLogger.Log("a"),
            () => ApplicationLogger.Log("b{0}", 1),
            () => ApplicationLogger.Log(new InvalidOperationException("c")),
            () => ApplicationLogger.Warning("d"),
            () => ApplicationLogger.Warning("e{0}", 2),
            () => ApplicationLogger.Error("f"),
            () => ApplicationLogger.Error("g{0}", 3),
            () => ApplicationLogger.Information("h"),
            () => ApplicationLogger.Information("i{0}", 4),
            () => ApplicationLogger.Debug("j"),
            () => ApplicationLogger.Debug("k{0}", 5)
        };

        [Fact]
        public void StaticCallsGoToTheLoggerHandedIn()
        {
            var logger = new RecordingLogger();
            ApplicationLogger.Initialize(logger);

            foreach (var call in Calls)
                call();

            Assert.Same(logger, ApplicationLogger.Logger);
            // Formatting happens before forwarding, so "b{0}" with 1 reaches the logger as Log:b1.
            Assert.Equal(new[] { "Log:a", "Log:b1", "Exception:c", "Warning:d", "Warning:e2", "Error:f", "Error:g3",
                                 "Information:h", "Information:i4", "Debug:j", "Debug:k5" }, logger.Events);
        }

        [Fact]
        public void StaticCallsDoNothingWhileNoLoggerIsSet()
        {
            // There is no assertion here: the test passes as long as none of the calls throws.
            ApplicationLogger.Initialize((ISimpleLogger)null);

            foreach (var call in Calls)
                call();
        }

        [Fact]
        public void InitializeWithLevelLogsToApplogsUnderTheBaseDirectory()
        {
            // The Logs folder is removed first, so the text read back was written by this
            // Initialize and not by a previous run.
            var logs = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs");
            if (Directory.Exists(logs))
                Directory.Delete(logs, true);

            var logger = ApplicationLogger.Initialize(LogLevel.Information);

            var path = Path.Combine(logs, "Applogs.txt");
            Assert.Equal(path, logger.Filename);
            Assert.Same(logger, ApplicationLogger.Logger);
            Assert.Contains("Information:log created", File.ReadAllText(path));
        }

        [Fact]
        public void InitializeWithPathLogsToThatFile()
        {
            Directory.CreateDirectory(folder);
            var path = Path.Combine(folder, "app.txt");

            var logger = ApplicationLogger.Initialize(LogLevel.Information, path);

            Assert.Equal(path, logger.Filename);
            Assert.Same(logger, ApplicationLogger.Logger);
            Assert.Contains("Information:log created", File.ReadAllText(path));
        }
    }
}
