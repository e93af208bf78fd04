namespace CommonLib
{
    /// <summary>
    /// Severity of a log event, most severe first: a logger writes the events at or above its maximum level.
    /// </summary>
    public enum LogLevel
    {
        Error,
        Warning,
        Information,
        Debug
    }
}
