using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using MIDEVO.Framework.Common.Device.Bases;
using MIDEVO.Framework.RT.EquipmentLibrary.Devices;
using MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.MachineVision.HikVision;
using Torrozo.Core.RT.Device;
using Torrozo.Core.RT.IOCore;
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.SCCore;

namespace Torrozo.RT
{
    /// <summary>
    /// Creates the devices of the device file: for each &lt;Module name="M"&gt; whose setting
    /// System.SetUp.IsMInstalled is on, the module's own class (constructed with module and name)
    /// and each child's class (constructed with module, node and IO module: the module's ioModule
    /// attribute, else M), each registered with DEVICE as M.id (the module as M); then initializes
    /// them in file order.
    /// </summary>
    public static class DeviceLoader
    {
        private static readonly List<KeyValuePair<string, IDevice>> _devices = new List<KeyValuePair<string, IDevice>>();

        public static void Load(string file)
        {
            var doc = new XmlDocument();
            doc.Load(file);
            foreach (XmlElement module in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                string name = module.GetAttribute("name");
                if (!SC.GetValue<bool>($"System.SetUp.Is{name}Installed"))
                    continue;
                if (module.HasAttribute("class"))
                    Add(name, (IDevice)Activator.CreateInstance(FindType(module.GetAttribute("class")), name, name));
                string ioModule = module.HasAttribute("ioModule") ? module.GetAttribute("ioModule") : name;
                foreach (XmlElement node in module.ChildNodes.OfType<XmlElement>())
                    Add(name + "." + node.GetAttribute("id"), Create(name, node, ioModule));
            }
            foreach (var device in _devices)
            {
                if (!device.Value.Initialize())
                    LOG.Error($"Device {device.Key} not initialized");
            }
            LOG.Write($"{_devices.Count} devices created from {file}");
        }

        /// <summary>
        /// Calls every device's Monitor; one that throws is logged and the others still run.
        /// </summary>
        public static void Monitor()
        {
            foreach (var device in _devices)
            {
                try
                {
                    device.Value.Monitor();
                }
                catch (Exception ex)
                {
                    LOG.Error($"Device {device.Key} monitor error: {ex.Message}", ex);
                }
            }
        }

        public static void Terminate()
        {
            foreach (var device in _devices)
                device.Value.Terminate();
        }

        private static void Add(string name, IDevice device)
        {
            DEVICE.Register(name, device);
            _devices.Add(new KeyValuePair<string, IDevice>(name, device));
        }

        /// <summary>
        /// A class of the devices' assembly by its full name, else an assembly-qualified name
        /// (e.g. the stand-ins' "Stubs.Devices.TempSensorStandIn, Stubs.Devices").
        /// </summary>
        private static Type FindType(string name)
        {
            return typeof(IDevice).Assembly.GetType(name) ?? Type.GetType(name, true);
        }

        private static IDevice Create(string module, XmlElement node, string ioModule)
        {
            var type = FindType(node.GetAttribute("class"));
            if (type == typeof(IoSignalLight))
            {
                // The signal light has no node constructor: its lamp output and kind are set here.
                return new IoSignalLight
                {
                    Module = module,
                    Name = node.GetAttribute("id"),
                    Display = node.GetAttribute("display"),
                    doLight = IO.DO[ioModule + "." + node.GetAttribute("doLight")],
                    lightType = (LightType)Enum.Parse(typeof(LightType), node.GetAttribute("lightType")),
                };
            }
            if (type == typeof(HikMV) || type == typeof(HikGigeCamera))
            {
                // The vision devices take (module, settings root, name); their settings are
                // <name>.IP, <name>.Port, <name>.Address, ...
                return (IDevice)Activator.CreateInstance(type, module, node.GetAttribute("scRoot"), node.GetAttribute("id"));
            }
            return (IDevice)Activator.CreateInstance(type, module, node, ioModule);
        }
    }
}
