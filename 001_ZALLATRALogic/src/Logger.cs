using System;
using System.IO;
using NLog;
using NLog.Config;
using NLog.Targets;

namespace ZALLATRA.Logic
{
    /// <summary>
    /// Collects the add-in's exceptions. The host decides where they go by handling OnException.
    /// </summary>
    public static class Logger
    {
        public static event EventHandler<Exception> OnException;

        public static void Error(Exception exception) => OnException?.Invoke(null, exception);

        /// <summary>
        /// An NLog logger of its own configuration that writes every level to directory/file.
        /// </summary>
        public static NLog.Logger GetNLogger(string name, string directory, string file)
        {
            var configuration = new LoggingConfiguration();
            configuration.AddRuleForAllLevels(new FileTarget(name) { FileName = Path.Combine(directory, file) });
            return new LogFactory { Configuration = configuration }.GetLogger(name);
        }
    }
}
