/*
 * Writes Info-level text to a log4net logger named by the type string given at construction.
 */
using System.Reflection;
using log4net.Core;

namespace FACore.Log
{
    public class TypedLogWriter
    {
        private readonly ILogger _logger;

        public TypedLogWriter(string type)
        {
            // The logger is looked up in this assembly's repository.
            _logger = LoggerManager.GetLogger(Assembly.GetExecutingAssembly(), type);
        }

        public void Write(string text)
        {
            _logger.Log(typeof(TypedLogWriter), Level.Info, text, null);
        }
    }
}
