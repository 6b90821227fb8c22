/*
 * Writes the RT's messages through one log4net logger named "RT", and eEvent names choose their
 * level by prefix. The static constructor sets up file and console output the first time any LOG
 * member is used, unless the assembly's log4net repository was already configured.
 */
using System;
using System.Reflection;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Layout;
using MIDEVO.Framework.Common.Equipment;
using Torrozo.Common.Util;

namespace Torrozo.Core.RT.Log
{
    /// <summary>
    /// Events written with LOG.Write(eEvent, module, ...): the prefix gives the level.
    /// </summary>
    public enum eEvent
    {
        INFO_ROUTINE,
        WARN_ROUTINE,
        STOP_ROUTINE,
        DEBUG_TWINCAT,
        ERR_TWINCAT,
        ERR_ATM_ROBOT_VAC_CHECK_TOLERANCE_WARNING,
        ERR_ATM_ROBOT_VAC_CHECK_TOLERANCE_ALARM,
    }

    /// <summary>
    /// The RT's log, over log4net: one file under the log folder, and the console.
    /// </summary>
    public static class LOG
    {
        private static readonly ILog _log;

        static LOG()
        {
            var repository = LogManager.GetRepository(Assembly.GetExecutingAssembly());
            // A repository that is already configured, e.g. from a config file, keeps its own
            // appenders and threshold, and only the logger below is fetched.
            if (!repository.Configured)
            {
                var layout = new PatternLayout("%date %-5level %message%newline");
                layout.ActivateOptions();
                // The folder from PathManager is joined to the file name as is, so it must end
                // with a separator for RT.log to land inside it.
                var file = new FileAppender { File = PathManager.GetLogDir() + "RT.log", AppendToFile = true, Layout = layout };
                file.ActivateOptions();
                var console = new ConsoleAppender { Layout = layout };
                console.ActivateOptions();
                BasicConfigurator.Configure(repository, file, console);
                // The Info threshold drops Debug messages, so DEBUG_ events are not recorded under
                // this setup.
                repository.Threshold = Level.Info;
            }
            _log = LogManager.GetLogger(Assembly.GetExecutingAssembly(), "RT");
        }

        public static void Info(string message)
        {
            _log.Info(message);
        }

        public static void Warning(string message)
        {
            _log.Warn(message);
        }

        public static void Error(string message, Exception ex = null)
        {
            _log.Error(message, ex);
        }

        public static void Write(string message)
        {
            _log.Info(message);
        }

        public static void Write(Exception ex, string message = null)
        {
            // Without a message, the exception's own Message becomes the text.
            _log.Error(message ?? ex.Message, ex);
        }

        public static void Write(eEvent id, ModuleName module, params string[] args)
        {
            Write(id, module.ToString(), args);
        }

        public static void Write(eEvent id, string module, params string[] args)
        {
            // The event name, module and args are joined by spaces, e.g. WARN_ROUTINE, "PM1",
            // "step", "2" give "WARN_ROUTINE PM1 step 2" at Warn level. ERR_ and STOP_ go to
            // Error, DEBUG_ to Debug, and any other prefix, INFO_ included, goes to Info.
            string message = $"{id} {module} {string.Join(" ", args)}";
            string name = id.ToString();
            if (name.StartsWith("ERR_") || name.StartsWith("STOP_"))
                _log.Error(message);
            else if (name.StartsWith("WARN_"))
                _log.Warn(message);
            else if (name.StartsWith("DEBUG_"))
                _log.Debug(message);
            else
                _log.Info(message);
        }
    }
}
