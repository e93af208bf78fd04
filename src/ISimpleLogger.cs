using System;

namespace CommonLib
{
    /// <summary>
    /// A logger that ApplicationLogger writes to.
    /// </summary>
    public interface ISimpleLogger
    {
        void Log(string contents);

        void Log(Exception contents);

        void Warning(string contents);

        void Error(string contents);

        void Information(string contents);

        void Debug(string contents);
    }
}
