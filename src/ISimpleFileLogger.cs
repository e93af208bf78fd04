namespace CommonLib
{
    /// <summary>
    /// A logger writing to a file that is archived above a size limit.
    /// </summary>
    public interface ISimpleFileLogger : ISimpleLogger
    {
        string Filename { get; }

        long FileLimitSize { get; set; }

        long FilesLimitCount { get; set; }
    }
}
