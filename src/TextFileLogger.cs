/*
 * Filters messages by level and writes the ones that pass to a text file, one record at a time.
 * Every public Warning, Error, Information, Debug and Log call goes through the private
 * Log(string, LogLevel), which takes the lock and checks the level before calling the abstract
 * WriteEvent. TextFileLogger implements WriteEvent in three steps: StartLog archives an oversized
 * file, prunes old archives and writes a timestamp and level header; WriteToLog writes the text;
 * EndLog writes a separator. The lock keeps these three steps together, so records from different
 * threads do not interleave within one logger instance.
 */
using System;
using System.IO;
using System.Text;
namespace CommonLib
{
    public abstract class SimpleLoggerBase : ISimpleLogger
    {
        /// <summary>
        /// Guards the level check and the whole WriteEvent sequence; C# lock is reentrant, so the
        /// nested lock taken via Log(Exception, LogLevel) on the same thread does not deadlock.
        /// </summary>
        private readonly object cs = new object();
        private readonly LogLevel maxLogLevel;

        protected SimpleLoggerBase(LogLevel maxLevel)
        {
            maxLogLevel = maxLevel;
        }

        private void Log(string contents, LogLevel eventType)
        {
            lock (cs)
            {
                // A message is written only when its level compares less than or equal to the
                // level given to the constructor; other messages are dropped silently.
                if (eventType <= maxLogLevel)
                    WriteEvent(contents, eventType);
            }
        }

        public void Log(string contents)
        {
            Log(contents, LogLevel.Information);
        }

        public void Log(Exception contents)
        {
            Log(contents, LogLevel.Error);
        }

        public virtual void Log(Exception contents, LogLevel level)
        {
            lock (cs)
                Log(ExceptionContents(contents), level);
        }

        /// <summary>
        /// Walks the InnerException chain and appends the message and stack trace of each
        /// exception, each followed by an InnerException header line; for an outer exception A
        /// wrapping B, the text is A's message, A's stack, the header, then B's message, B's stack
        /// and the header again.
        /// </summary>
        private string ExceptionContents(Exception contents)
        {
            Exception exception = contents;
            StringBuilder text = new StringBuilder();

            do
            {
                text.AppendLine(exception.Message);
                text.AppendLine(exception.StackTrace);
                text.AppendLine("\tInnerException:");

                var typeLoadException = exception as System.Reflection.ReflectionTypeLoadException;

                if (typeLoadException != null)
                {
                    // For a ReflectionTypeLoadException, each loader exception is formatted
                    // recursively with this same method and wrapped in numbered start and end
                    // markers.
                    if (typeLoadException.LoaderExceptions != null && typeLoadException.LoaderExceptions.Length > 0)
                    {
                        text.AppendLine("\tLoaderExceptions:");
                        var index = 1;
                        foreach (var loaderException in typeLoadException.LoaderExceptions)
                        {
                            text.AppendLine(string.Format("\t\tLoaderException {0} ->", index));
                            text.AppendLine(string.Format("\t\tSource: {0}", loaderException.Source));
                            text.AppendLine(ExceptionContents(loaderException));
                            // The post-increment makes the end marker repeat the start marker's
                            // number, for example 1 and 1, before the next loader exception gets
                            // 2.
                            text.AppendLine(string.Format("\t\tLoaderException {0} <-", index++));
                        }
                    }
                }

                exception = exception.InnerException;
            }
            while (exception != null);

            return text.ToString();
        }

        public void Warning(string contents)
        {
            Log(contents, LogLevel.Warning);
        }

        public void Error(string contents)
        {
            Log(contents, LogLevel.Error);
        }

        public void Information(string contents)
        {
            Log(contents, LogLevel.Information);
        }

        public void Debug(string contents)
        {
            Log(contents, LogLevel.Debug);
        }

        protected abstract void WriteEvent(string contents, LogLevel eventType);
    }

    public class TextFileLogger : SimpleLoggerBase, ISimpleFileLogger
    {

        /// <summary>
        /// The filename of the file created
        /// This is name used to archieve
        /// </summary>
        public string Filename
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets or sets the size in bytes above which the log file is archived.
        /// </summary>
        public long FileLimitSize
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the number of archived log files above which the oldest ones are deleted.
        /// </summary>
        public long FilesLimitCount
        {
            get; set;
        }

        /// <summary>
        /// Initializes a new instance of the log file 
        /// </summary>
        public TextFileLogger(string path, LogLevel maxlevel)
            : base(maxlevel)
        {
            // Defaults are 1048576 bytes and 10 archives; both can be changed through the public
            // setters after construction.
            FileLimitSize = 1048576; //1MB
            FilesLimitCount = 10; // 10files
            Filename = path;
        }

        /// <summary>
        /// Starts the log. Checks the size of the file.
        /// </summary>
        private void StartLog(LogLevel level)
        {
            var logFile = new System.IO.FileInfo(Filename);

            // The file is archived only when it exists and is strictly larger than FileLimitSize;
            // for Logs/Applogs.txt it becomes Logs/Applogs followed by a ddMMyyHHmmss timestamp
            // and .log, even if the original extension differs.
            if (logFile.Directory != null && logFile.Exists && logFile.Length > FileLimitSize)
            {
                System.IO.File.Move(
                    Filename,
                    System.IO.Path.Combine(logFile.Directory.FullName,
                                           string.Format("{0}{1}.log", System.IO.Path.GetFileNameWithoutExtension(Filename),
                                                         System.DateTime.Now.ToString("ddMMyyHHmmss"))));

                var files = System.IO.Directory.GetFiles(logFile.Directory.FullName,
                                                         System.IO.Path.GetFileNameWithoutExtension(Filename) + "*.log");
                // Only this log's own archives, <name><ddMMyyHHmmss>.log, are counted and deleted.
                var archiveName = new System.Text.RegularExpressions.Regex(
                    "^" + System.Text.RegularExpressions.Regex.Escape(System.IO.Path.GetFileNameWithoutExtension(Filename)) + @"\d{12}\.log$");
                // The wildcard alone would also pick up names such as ApplogsOld.log, so the regex
                // keeps only names ending in exactly twelve digits and .log.
                files = System.Array.FindAll(files, file => archiveName.IsMatch(System.IO.Path.GetFileName(file)));

                // Selection-sorts the archives by creation time, oldest first, then deletes the
                // older half using integer division; with 11 archives and a limit of 10, the 5
                // oldest are deleted and 6 remain.
                if (files.Length > FilesLimitCount)
                {
                    for (var index = 0; index < files.Length; index++)
                    {
                        var selected = index;
                        var oldestTime = System.IO.File.GetCreationTime(files[index]);
                        for (var candidate = index; candidate < files.Length; candidate++)
                        {
                            var creationTime = System.IO.File.GetCreationTime(files[candidate]);
                            if (oldestTime > creationTime)
                            {
                                selected = candidate;
                                oldestTime = creationTime;
                            }
                        }


                        if (selected != index)
                        {
                            var tmp = files[index];
                            files[index] = files[selected];
                            files[selected] = tmp;
                        }
                    }

                    for (var index = 0; index < files.Length / 2; index++)
                    {
                        System.IO.File.Delete(files[index]);
                    }
                }
            }


            // The header is appended directly rather than through WriteToLog, so a failure here
            // propagates out of WriteEvent; the record text follows straight after the colon.
            System.IO.File.AppendAllText(Filename, string.Format("{0} - {1}:", System.DateTime.Now, level));
        }

        /// <summary>
        /// Ends the log.
        /// </summary>
        private void EndLog()
        {
            WriteToLog("\r\n-----------");
        }

        protected override void WriteEvent(string contents, LogLevel level)
        {
            // The archive step must run before the record is written, so that the whole record
            // lands in the new file.
            StartLog(level);
            WriteToLog(contents);
            EndLog();
        }

        /// <summary>
        /// Writes to log.
        /// </summary>
        /// <param name="logRecord">The log record.</param>
        protected void WriteToLog(string logRecord)
        {
            try
            {
                // Any exception from this write is swallowed, so failures while writing the text
                // or the separator never reach the caller.
                System.IO.File.AppendAllText(Filename, logRecord);
            }
            catch (Exception)
            {
            }
        }
    }
}
