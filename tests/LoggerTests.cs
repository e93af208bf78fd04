/*
 * Writes through TextFileLogger, TextFileLogger2 and ConsoleLogger into a fresh temporary folder
 * for each test and checks the text produced. The tests cover the event line format, filtering by
 * maximum level, and how exceptions with inner and loader exceptions are written. They also cover
 * the file handling once limits are set: an oversized log is moved to an archive named app plus
 * twelve digits, and archives are pruned past a count limit.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

namespace CommonLib.Tests
{
    public class LoggerTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "CommonLibTests" + Guid.NewGuid());
        private readonly string path;

        public LoggerTests()
        {
            Directory.CreateDirectory(folder);
            path = Path.Combine(folder, "app.txt");
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Throwing and catching gives the exception a stack trace, which an exception that was
        /// never thrown lacks; the test looks for this method's name in the written trace.
        /// </summary>
        private static Exception Thrown(Exception exception)
        {
            try
            {
                throw exception;
            }
            catch (Exception caught)
            {
                return caught;
            }
        }

        [Fact]
        public void TextFileLoggerAppendsEachEventWithTimeLevelAndSeparator()
        {
            var logger = new TextFileLogger(path, LogLevel.Warning);

            logger.Error("first");
            logger.Warning("second");

            // Each event is a time, " - ", the level and the contents, followed by CRLF and a dash
            // line with no line break, so the next event's time starts on the dash line.
            Assert.Matches(new Regex(@"^[^\r\n]+ - Error:first\r\n-----------[^\r\n]+ - Warning:second\r\n-----------$"),
                           File.ReadAllText(path));
        }

        [Fact]
        public void TextFileLogger2AppendsTheContentsAloneAndDropsEventsBelowTheMaximumLevel()
        {
            var logger = new TextFileLogger2(path, LogLevel.Information);

            logger.Information("kept");
            logger.Debug("dropped");
            logger.Log("logged");

            // TextFileLogger2 writes the bare contents with nothing between events. Debug is below
            // the Information maximum and is dropped, while Log is written.
            Assert.Equal("keptlogged", File.ReadAllText(path));
        }

        [Fact]
        public void LoggedExceptionHoldsMessageStackTraceAndInnerExceptions()
        {
            var logger = new TextFileLogger(path, LogLevel.Warning);
            var exception = Thrown(new InvalidOperationException("outer", Thrown(new ArgumentException("inner"))));

            // Log with an exception alone writes at Error, and the overload with a level writes at
            // that level; the inner exception follows a tab-indented InnerException line.
            logger.Log(exception);
            logger.Log(exception, LogLevel.Warning);

            var text = File.ReadAllText(path);
            Assert.Contains(" - Error:outer" + Environment.NewLine, text);
            Assert.Contains(" - Warning:outer" + Environment.NewLine, text);
            Assert.Contains(nameof(Thrown), text);
            Assert.Contains("\tInnerException:" + Environment.NewLine + "inner" + Environment.NewLine, text);
        }

        [Fact]
        public void LoggedReflectionTypeLoadExceptionHoldsEachLoaderExceptionWithItsSource()
        {
            var logger = new TextFileLogger2(path, LogLevel.Error);
            var loader = new FileNotFoundException("missing.dll") { Source = "loader" };

            // Loader exceptions are numbered from 1, and each one sits between -> and <- marker
            // lines, with its Source above its message.
            logger.Log(new ReflectionTypeLoadException(new Type[0], new Exception[] { loader }, "types"));

            var text = File.ReadAllText(path);
            Assert.Contains("types", text);
            Assert.Contains("\tLoaderExceptions:", text);
            Assert.Contains("\t\tLoaderException 1 ->" + Environment.NewLine + "\t\tSource: loader" + Environment.NewLine +
                            "missing.dll", text);
            Assert.Contains("\t\tLoaderException 1 <-", text);
        }

        [Fact]
        public void LogFileOverTheSizeLimitIsArchivedBesideItself()
        {
            var logger = new TextFileLogger(path, LogLevel.Information);

            logger.Log("one");
            logger.Log("two");
            // Two short events stay under the default size limit, so no archive exists yet.
            Assert.Equal(new[] { path }, Directory.GetFiles(folder));

            // With the limit at 5 bytes, the next Log finds the file too big and moves it aside
            // before writing. As a result, three starts a new app.txt and the archive holds only
            // one and two.
            logger.FileLimitSize = 5;
            logger.Log("three");

            var archive = Directory.GetFiles(folder).Single(file => file != path);
            Assert.Matches(@"app\d{12}\.log$", archive);
            Assert.Contains("Information:one", File.ReadAllText(archive));
            Assert.Contains("Information:two", File.ReadAllText(archive));
            Assert.DoesNotContain("one", File.ReadAllText(path));
            Assert.Contains("Information:three", File.ReadAllText(path));
        }

        [Fact]
        public void OldestHalfOfTheArchivesIsDeletedOverTheCountLimit()
        {
            var archives = new[] { "app010103000000.log", "app010102000000.log", "app010101000000.log", "apple.log" }
                .Select(name => Path.Combine(folder, name)).ToArray();
            for (var index = 0; index < archives.Length; index++)
            {
                File.WriteAllText(archives[index], "old");
                // The later the name, the older the file, and apple.log, another log, is the oldest;
                // Mono takes the earlier of the change and write times as the creation time.
                File.SetCreationTime(archives[index], new DateTime(2003 - index, 1, 1));
                File.SetLastWriteTime(archives[index], new DateTime(2003 - index, 1, 1));
            }
            File.WriteAllText(path, "current");
            // The 1-byte limit makes the current file be archived first, giving four
            // app-plus-digits archives against a count of three. The two oldest, dated 2001 and
            // 2002, are deleted, while the 2003 archive, the new archive and apple.log stay;
            // apple.log, though it is the oldest, is not counted as an archive.
            var logger = new TextFileLogger(path, LogLevel.Information) { FileLimitSize = 1, FilesLimitCount = 3 };

            logger.Log("new");

            var left = Directory.GetFiles(folder).Except(new[] { path }).ToList();
            Assert.Equal(3, left.Count);
            Assert.Contains(archives[0], left);
            Assert.Contains(archives[3], left);
            Assert.Equal("current", File.ReadAllText(left.Single(file => file != archives[0] && file != archives[3])));
        }

        [Fact]
        public void ConsoleLoggerWritesOneLineForEachEvent()
        {
            var output = new StringWriter();
            var standard = Console.Out;
            Console.SetOut(output);
            try
            {
                var logger = new ConsoleLogger(LogLevel.Debug);
                logger.Debug("first");
                logger.Error("second");
            }
            finally
            {
                // Console.Out is process-wide, so it is restored in finally even if a logger call
                // throws.
                Console.SetOut(standard);
            }

            // Each event is one line holding the contents alone, whatever its level.
            Assert.Equal("first" + Environment.NewLine + "second" + Environment.NewLine, output.ToString());
        }
    }
}
