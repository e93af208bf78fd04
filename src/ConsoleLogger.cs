namespace CommonLib
{
    /// <summary>
    /// This class represents a logger outputting to console
    /// </summary>
    public class ConsoleLogger : SimpleLoggerBase
    {
        #region Public methods

        public ConsoleLogger(LogLevel maxLevel) : base(maxLevel) {}

        /// <summary>
        /// Each event is one line on standard output; the level is not written.
        /// </summary>
        protected override void WriteEvent(string contents, LogLevel eventType)
        {
            System.Console.WriteLine(contents);
        }
        #endregion
    }
}
