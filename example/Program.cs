/*
 * Reads the "limits" section as name/int pairs and the "names" section as name/string pairs from
 * the application config, and sends each pair to both the application-wide file logger and the
 * console. It then writes one event to the system Application log and prints where the log file
 * is. Both sections must be declared in App.config with these section types, or the casts fail.
 */
using System.Configuration;
using CommonLib;
using CommonLib.Configuration;

namespace Example
{
    /// <summary>
    /// Reads both kinds of key/value section from App.config and logs what it read.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            var fileLogger = ApplicationLogger.Initialize(LogLevel.Debug);
            var console = new ConsoleLogger(LogLevel.Debug);

            var limits = (KeyValuePairConfigurationSection<int>)ConfigurationManager.GetSection("limits");
            foreach (KeyValuePairConfigurationElement<int> item in limits.Items)
                Write(console, "limits: {0} = {1}", item.Name, item.Value);

            var names = (DDay.Update.Configuration.KeyValuePairConfigurationSection)ConfigurationManager.GetSection("names");
            foreach (Utilities.Configuration.KeyValuePairConfigurationElement item in names.Items)
                Write(console, "names: {0} = {1}", item.Name, item.Value);

            new SystemEventLogger("CommonLibExample", "Application", LogLevel.Information)
                .Information("CommonLib example read both sections");

            console.Information("log file: " + fileLogger.Filename);
        }

        /// <summary>
        /// Both loggers get the same text: ApplicationLogger applies the format arguments itself,
        /// and the console gets the result of string.Format.
        /// </summary>
        private static void Write(ISimpleLogger console, string format, params object[] args)
        {
            ApplicationLogger.Information(format, args);
            console.Information(string.Format(format, args));
        }
    }
}
