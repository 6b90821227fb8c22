using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Torrozo.Core.RT.Event;
using Torrozo.Core.RT.IOCore;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;

namespace Torrozo.Core.RT.Device
{
    /// <summary>
    /// Base of the devices: identity from the device file's node, its IO resolved through the IO
    /// table, its settings, its alarms, and Monitor calling HandleMonitor.
    /// </summary>
    public abstract class BaseDevice
    {
        private readonly List<KeyValuePair<AlarmEventItem, System.Func<bool>>> _alarms = new List<KeyValuePair<AlarmEventItem, System.Func<bool>>>();

        public string Module { get; set; }

        public string Name { get; set; }

        public string Display { get; set; }

        public string DeviceID { get; set; }

        /// <summary>
        /// Module.Name, the prefix of the device's data and operations.
        /// </summary>
        public string UniqueName => Module + "." + Name;

        /// <summary>
        /// The node's scBasePath ("{module}" replaced by the module), else the module.
        /// </summary>
        public string ScBasePath { get; set; }

        public bool IsEnabled { get; set; } = true;

        /// <summary>
        /// True while an alarm of the device (not a warning) is set.
        /// </summary>
        public bool HasAlarm => _alarms.Any(a => a.Key.IsTriggered && a.Key.Level >= EventLevel.Alarm);

        /// <summary>
        /// Edge triggers of the device, cleared together on reset.
        /// </summary>
        public List<R_TRIG> RTrigs { get; } = new List<R_TRIG>();

        protected BaseDevice()
        {
        }

        /// <summary>
        /// A "module" attribute on the node wins over the module given.
        /// </summary>
        protected BaseDevice(string module, XmlElement node, string ioModule = "")
        {
            Module = string.IsNullOrEmpty(node.GetAttribute("module")) ? module : node.GetAttribute("module");
            Name = node.GetAttribute("id");
            Display = node.GetAttribute("display");
            DeviceID = node.GetAttribute("schematicId");
            string scBasePath = node.GetAttribute("scBasePath");
            ScBasePath = string.IsNullOrEmpty(scBasePath) ? Module : scBasePath.Replace("{module}", Module);
        }

        protected BaseDevice(string module, string name, string display, string deviceId)
        {
            Module = module;
            Name = name;
            Display = display;
            DeviceID = deviceId;
            ScBasePath = module;
        }

        /// <summary>
        /// Calls HandleMonitor, then clears the auto-recovering alarms whose condition is gone.
        /// </summary>
        public void Monitor()
        {
            HandleMonitor();
            foreach (var alarm in _alarms.Where(a => a.Key.IsTriggered && a.Key.AutoRecovery && a.Value()))
                alarm.Key.Reset();
        }

        protected virtual void HandleMonitor()
        {
        }

        /// <summary>
        /// Registers the alarm as the device's (posted from its module); resetChecker tells when
        /// its condition is gone.
        /// </summary>
        protected AlarmEventItem SubscribeAlarm(AlarmEventItem item, System.Func<bool> resetChecker)
        {
            item.Source = Module;
            EV.Subscribe(item);
            _alarms.Add(new KeyValuePair<AlarmEventItem, System.Func<bool>>(item, resetChecker));
            return item;
        }

        /// <summary>
        /// The DI named by the node's attribute, looked up as ioModule.name (the device's module
        /// when ioModule is empty); null when the node has no such attribute.
        /// </summary>
        protected DIAccessor ParseDiNode(string name, XmlElement node, string ioModule = "")
        {
            return node.HasAttribute(name) ? IO.DI[IoName(node.GetAttribute(name), ioModule)] : null;
        }

        protected DOAccessor ParseDoNode(string name, XmlElement node, string ioModule = "")
        {
            return node.HasAttribute(name) ? IO.DO[IoName(node.GetAttribute(name), ioModule)] : null;
        }

        protected AIAccessor ParseAiNode(string name, XmlElement node, string ioModule = "")
        {
            return node.HasAttribute(name) ? IO.AI[IoName(node.GetAttribute(name), ioModule)] : null;
        }

        protected AOAccessor ParseAoNode(string name, XmlElement node, string ioModule = "")
        {
            return node.HasAttribute(name) ? IO.AO[IoName(node.GetAttribute(name), ioModule)] : null;
        }

        /// <summary>
        /// The setting named by the node's attribute, else the one at defaultScPath; null when
        /// neither exists.
        /// </summary>
        protected SCConfigItem ParseScNode(string name, XmlElement node, string ioModule = "", string defaultScPath = "")
        {
            if (node.HasAttribute(name))
                return SC.GetConfigItem(node.GetAttribute(name));
            return string.IsNullOrEmpty(defaultScPath) ? null : SC.GetConfigItem(defaultScPath);
        }

        private string IoName(string name, string ioModule)
        {
            return (string.IsNullOrEmpty(ioModule) ? Module : ioModule) + "." + name;
        }
    }
}
