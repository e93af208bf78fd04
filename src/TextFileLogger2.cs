namespace CommonLib
{
    /// <summary>
    /// Text file logger that rolls at 1 MiB per file and keeps at most 10 files.
    /// </summary>
    public class TextFileLogger2 : TextFileLogger
    {
        #region Public Methods

        /// <summary>
        /// Create a logger writing to a specific file logger and with a max log level
        /// </summary>
        /// <param name="path">a path to the log location</param>
        /// <param name="maxlevel">a level above which events are filtered</param>
        public TextFileLogger2(string path, LogLevel maxlevel)
            : base(path, maxlevel)
        {
            // 1048576 bytes is 1024 × 1024, one mebibyte.
            FileLimitSize = 1048576;
            FilesLimitCount = 10;
        }

        protected override void WriteEvent(string contents, LogLevel level)
        {
            // The level is ignored here; filtering by maximum level is left to the base class.
            WriteToLog(contents);
        }
        #endregion
    }

}
