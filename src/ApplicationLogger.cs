namespace CommonLib
{
    public static class ApplicationLogger
    {
        private static ISimpleLogger instance;

        public static ISimpleLogger Logger { get { return instance; } }

        /// <summary>
        /// Initializes the ApplicationLogger class with ISimpleLogger instance e. g. TextFileLogger, Log4Net, etc.
        /// </summary>
        public static void Initialize(ISimpleLogger loggerInstance)
        {
            instance = loggerInstance;
        }

        public static ISimpleFileLogger Initialize(LogLevel maxlevel)
        {
            try
            {
                var appPath = System.AppDomain.CurrentDomain.BaseDirectory;
                var logPath = System.IO.Path.Combine(appPath, "Logs");

                if (!System.IO.Directory.Exists(logPath))
                    System.IO.Directory.CreateDirectory(logPath);

                return Initialize(maxlevel, System.IO.Path.Combine(logPath, "Applogs.txt"));
            }
            catch (System.Exception ex)
            {
                instance = null;
                throw ex;
            }
        }

        public static ISimpleFileLogger Initialize(LogLevel maxlevel, string path)
        {
            instance = new TextFileLogger(path, maxlevel);
            instance.Log("log created");

            return (ISimpleFileLogger)instance;
        }

        /// <summary>
        /// Writes a message to log using ApplicationLogger.Logger.
        /// </summary>
        /// <param name="contents">
        ///     Contents of the message.
        /// </param>
        public static void Log(string contents)
        {
            if (instance != null)
                instance.Log(contents);
        }

        public static void Log(string contents, params object[] args)
        { 
            if (instance != null)
                instance.Log(string.Format(contents,args));
        }

        /// <summary>
        /// Writes the exception to log using ApplicationLogger.Logger.
        /// </summary>
        /// <param name="contents">
        ///     The exception.
        /// </param>
        public static void Log(System.Exception contents)
        {

            if (instance != null)
                instance.Log(contents);
        }

        /// <summary>
        /// Writes a warning message to log using ApplicationLogger.Logger.
        /// </summary>
        /// <param name="contents">
        ///     Contents of the message.
        /// </param>
        public static void Warning(string contents)
        {
            if (instance != null)
                instance.Warning(contents);
        }

        public static void Warning(string contents, params object[] args)
        { 
            if (instance != null)
                instance.Warning(string.Format(contents,args));
        }

        /// <summary>
        /// Writes a error message to log using ApplicationLogger.Logger.
        /// </summary>
        /// <param name="contents">
        ///     Contents of the message.
        /// </param>
        public static void Error(string contents)
        {
            if (instance != null)
                instance.Error(contents);
        }

        public static void Error(string contents, params object[] args)
        {
            if (instance != null)
                instance.Error(string.Format(contents, args));
        }

        /// <summary>
        /// Writes a information message to log using ApplicationLogger.Logger.
        /// </summary>
        /// <param name="contents">
        ///     Contents of the message.
        /// </param>
        public static void Information(string contents)
        {
            if (instance != null)
                instance.Information(contents);
        }

        public static void Information(string contents, params object[] args)
        {
            if (instance != null)
                instance.Information(string.Format(contents, args));
        }


        /// <summary>
        /// Writes a debug message to log using ApplicationLogger.Logger.
        /// </summary>
        /// <param name="contents">
        ///     Contents of the message.
        /// </param>
        public static void Debug(string contents)
        {
            if (instance != null)
                instance.Debug(contents);
        }

        public static void Debug(string contents, params object[] args)
        {
            if (instance != null)
                instance.Debug(string.Format(contents, args));
        }
    }
}
