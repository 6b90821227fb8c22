/*
 * Describes the events the equipment can raise and posts them to the RT log. EventItem only
 * carries an event's text, level and action, and AlarmEventItem adds a latch so an alarm is posted
 * once per trigger. EV keeps subscribed items keyed by their EventEnum string, and each Post
 * method prefixes the text with "[module] " and writes it through LOG at Info, Warning or Error
 * level.
 */
using System.Collections.Generic;
using Torrozo.Core.RT.Log;

namespace Torrozo.Core.RT.Event
{
    public enum EventEnum
    {
        GeneralInfo,
    }

    public enum EventLevel
    {
        Information,
        Warning,
        Alarm,
        Major,
    }

    public enum EventAction
    {
        None,
        ResetModules,
    }

    /// <summary>
    /// An event the equipment can post: its name (EventEnum), what it means and what to do.
    /// </summary>
    public class EventItem
    {
        public string Type { get; set; }
        public string EventEnum { get; set; }
        public string Description { get; set; }
        public string Solution { get; set; }
        public string Explaination { get; set; }
        public bool AutoRecovery { get; set; }
        public EventLevel Level { get; set; } = EventLevel.Information;
        public EventAction Action { get; set; } = EventAction.None;
        public string Category { get; set; }

        public EventItem()
        {
        }

        public EventItem(string type, string eventEnum, string description)
        {
            Type = type;
            EventEnum = eventEnum;
            Description = description;
        }
    }

    /// <summary>
    /// An alarm: Set posts it once until Reset clears it.
    /// </summary>
    public class AlarmEventItem : EventItem
    {
        public bool IsTriggered { get; private set; }

        /// <summary>
        /// Only the first Set after construction or Reset posts, so a condition checked every cycle
        /// logs one alarm. With no text, Description is used, e.g. Description "Door open" and
        /// Source "System" log "[System] Door open" as an error.
        /// </summary>
        public void Set(string text = null)
        {
            if (IsTriggered)
                return;
            IsTriggered = true;
            EV.PostAlarmLog(Source, text ?? Description);
        }

        public void Reset()
        {
            IsTriggered = false;
        }

        public string Source { get; set; } = "System";
    }

    /// <summary>
    /// Posts the equipment's events; each posted event is written to the log.
    /// </summary>
    public static class EV
    {
        private static readonly Dictionary<string, EventItem> _events = new Dictionary<string, EventItem>();

        /// <summary>
        /// The lock guards the shared dictionary against concurrent subscribers. A second item with
        /// the same EventEnum replaces the first, and a null EventEnum throws because a Dictionary
        /// key cannot be null.
        /// </summary>
        public static void Subscribe(EventItem item)
        {
            lock (_events)
                _events[item.EventEnum] = item;
        }

        public static void PostInfoLog(string module, string message)
        {
            LOG.Info($"[{module}] {message}");
        }

        public static void PostWarningLog(string module, string message)
        {
            LOG.Warning($"[{module}] {message}");
        }

        public static void PostAlarmLog(string module, string message)
        {
            LOG.Error($"[{module}] {message}");
        }

        /// <summary>
        /// Args are joined by single spaces, e.g. module "PM1", GeneralInfo and args 3 and "ok" log
        /// "[PM1] GeneralInfo 3 ok" at Info level.
        /// </summary>
        public static void PostMessage(string module, EventEnum eventEnum, params object[] args)
        {
            LOG.Info($"[{module}] {eventEnum} {string.Join(" ", args)}");
        }
    }
}
