using System;
using System.Collections.Generic;
using Torrozo.Core.RT.Log;

namespace Torrozo.Core.RT.OperationCenter
{
    public delegate bool OperationFunction(out string reason, int time, object[] param);

    /// <summary>
    /// Operations by name: a part subscribes what it can do, the operator or another part invokes it.
    /// </summary>
    public static class OP
    {
        private static readonly Dictionary<string, Func<string, object[], bool>> _operations = new Dictionary<string, Func<string, object[], bool>>();
        private static readonly object _locker = new object();

        public static void Subscribe(string name, Func<string, object[], bool> function)
        {
            lock (_locker)
                _operations[name] = function;
        }

        /// <summary>
        /// An operation whose refusal carries its reason: the reason is logged.
        /// </summary>
        public static void Subscribe(string name, OperationFunction function)
        {
            Subscribe(name, (string cmd, object[] args) =>
            {
                bool result = function(out string reason, 0, args);
                if (!result)
                    LOG.Write($"Operation {cmd} refused: {reason}");
                return result;
            });
        }

        /// <summary>
        /// Invokes the operation with its arguments; false when it is unknown or refuses.
        /// </summary>
        public static bool DoOperation(string name, params object[] args)
        {
            Func<string, object[], bool> function;
            lock (_locker)
            {
                if (!_operations.TryGetValue(name, out function))
                {
                    LOG.Write($"Operation {name} is not subscribed");
                    return false;
                }
            }
            try
            {
                return function(name, args ?? new object[0]);
            }
            catch (Exception ex)
            {
                LOG.Error($"Operation {name} failed: {ex.Message}", ex);
                return false;
            }
        }
    }
}
