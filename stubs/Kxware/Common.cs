// Stand-in for Kxware.Common and Kxware.Connectivity.Remoting of the Kxware SECS/GEM driver: the
// driver's log (its messages raised to whoever listens), a variable's value as events and alarms
// carry it, and the plain records of variables, events and alarms handed to a screen.
using System;
using System.Diagnostics;
using System.Threading;
using Kxware.Automation.Secs;
using Kxware.ToolAutomation;

namespace Kxware.Common
{
    public enum LogType
    {
        Info,
        Warn,
        Error,
    }

    public delegate void LogMessageHandler(LogType loggingType, string customizedLogTypeName, DateTime timeStamp, string processName, int threadID, string source, string message);

    /// <summary>
    /// The driver's log: every message is raised as NewMessage.
    /// </summary>
    public static class Log
    {
        public static event LogMessageHandler NewMessage;

        public static void Info(string source, string message)
        {
            Write(LogType.Info, source, message);
        }

        public static void Warn(string source, string message)
        {
            Write(LogType.Warn, source, message);
        }

        public static void Error(string source, string message)
        {
            Write(LogType.Error, source, message);
        }

        public static void Error(string source, string message, Exception ex)
        {
            Write(LogType.Error, source, message + " " + ex);
        }

        private static void Write(LogType type, string source, string message)
        {
            NewMessage?.Invoke(type, "", DateTime.Now, Process.GetCurrentProcess().ProcessName, Thread.CurrentThread.ManagedThreadId, source, message);
        }
    }

    /// <summary>
    /// A variable and its value, as an event report or an alarm carries it.
    /// </summary>
    public class VariableData
    {
        public string Name { get; set; }
        public SecsValue Value { get; set; }
    }
}

namespace Kxware.Connectivity.Remoting
{
    [Serializable]
    public class VariableData
    {
        public string ConnectionName { get; set; }
        public string SmlValue { get; set; }
        public string Default { get; set; }
        public string Description { get; set; }
        public bool HostVisible { get; set; }
        public ulong Id { get; set; }
        public bool IsCommonVariable { get; set; }
        public string LimitEventName { get; set; }
        public string Name { get; set; }
        public string Max { get; set; }
        public string Min { get; set; }
        public bool Persistent { get; set; }
        public string Unit { get; set; }
        public VariableType VariableType { get; set; }
    }

    [Serializable]
    public class EventData
    {
        public string EventName { get; set; }
        public ulong EventId { get; set; }
        public string Description { get; set; }
    }

    [Serializable]
    public class AlarmData
    {
        public string Name { get; set; }
        public ulong AlarmID { get; set; }
        public AlarmCode ALCD { get; set; }
        public string AlarmText { get; set; }
        public string Description { get; set; }
    }
}
