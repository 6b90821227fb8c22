/*
 * Groups several valves under one device whose single operation switches all of them to a named
 * flow mode. The device XML holds Valve elements, and each becomes a ValveActionData holding the
 * IValve device and a table from mode name to the boolean it passes to TurnValve. SetValve walks
 * the valves in XML order and asks each to apply the mode, stopping at the first failure.
 */
namespace Torrozo.Core.RT.Device.PmDevices
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Xml;
    using Torrozo.Core.RT.Device.Devices;
    using Torrozo.Core.RT.OperationCenter;
    using MIDEVO.Framework.Common.Equipment;

    public class RecipeValveAction : BaseDevice,IDevice
    {
        private readonly List<ValveActionData> _valveList;
        public RecipeValveAction(string module, XmlElement node, string ioModule = "")
        {
            _valveList = new List<ValveActionData>();
            var tmpModule = node.GetAttribute("module");
            // A non-empty module attribute on the node overrides the module passed in. This Module
            // is also used to look up every valve device.
            Module = string.IsNullOrEmpty(tmpModule) ? module : tmpModule;
            Name = node.GetAttribute("id");
            Display = node.GetAttribute("display");
            DeviceID = node.GetAttribute("schematicId");

            InitializeIValve(node);
        }

        private void InitializeIValve(XmlElement node)
        {
            // GetElementsByTagName also returns Valve elements nested deeper than direct children.
            XmlNodeList valveList = node.GetElementsByTagName("Valve");

            foreach (XmlElement valveNode in valveList)
            {
                var valveName = valveNode.GetAttribute("Name");
                var actionData = new ValveActionData(Module,Name,valveName);
                foreach (XmlAttribute att in valveNode.Attributes)
                {
                    // Any attribute whose name contains "Name" is skipped, not only the Name
                    // attribute itself, and so are blank values. The rest must be boolean text
                    // such as "true" or "False", since Convert.ToBoolean throws on anything else.
                    if (att.Name.Contains("Name"))
                        continue;
                    if (string.IsNullOrWhiteSpace(att.Value))
                    {
                        continue;
                    }
                    actionData.AddDictionary(att.Name, Convert.ToBoolean(att.Value));
                }

                AddValveList(actionData);
            }
        }

        private void AddValveList(ValveActionData valveData)
        {
            // A second valve with the same name fails the assertion in debug builds and is never
            // added, so the first definition wins.
            if(_valveList.Exists(p=>p.Name==valveData.Name))
                Debug.Assert(false, Module + " " + Name + " " + valveData.Name + " Dictionary contains key:" + nameof(RecipeValveAction));
            else
                _valveList.Add(valveData);
        }

        public bool Initialize()
        {
            OP.Subscribe(Module+"." + Name + ".SetValve", this.SetValve);
            return true;
        }

        private bool SetValve(out string reason, int time, object[] param)
        {
            // The first operation argument is taken as the flow mode name.
            return SetValve(out reason, param[0].ToString());
        }
        
        private bool SetValve(out string reason, string flowMode)
        {
            reason = "";
            // Valves switched before a failing one stay switched. On success, reason holds the
            // message from the last valve.
            foreach (var data in _valveList )
            {
                if (!data.SetValve(flowMode, out reason))
                {
                    return false;
                }
            }

            return true;
        }

        public void Terminate()
        {
        }

        public void Reset()
        {
        }
    }

    public class ValveActionData
    {
        public string Module { get; private set; }
        public string Id { get; private set; }
        public string Name { get; private set; }
        private readonly IValve _valve;
        private readonly Dictionary<string, bool> _valveActionDic = new Dictionary<string, bool>();
        public ValveActionData(string module,string id,string name)
        {
            Module = module;
            Id = id;
            Name = name;
            _valve = DEVICE.GetDevice(Module + "." + Name) as IValve;

            Debug.Assert(_valve != null, Module + " " + Id + " " + Name+ " valve setting not valid : " + nameof(ValveActionData));
        }

        public void AddDictionary(string key,bool value)
        {
            if (_valveActionDic.ContainsKey(key))
                Debug.Assert(false, Module + " " + Id + " " + Name + " Dictionary contains key:" + nameof(ValveActionData));
            else
                _valveActionDic.Add(key, value);
        }

        /// <summary>
        /// This returns the TurnValve outcome, with its message in reason, and a mode with
        /// no entry for this valve counts as success.
        /// </summary>
        public bool SetValve(string module, out string reson)
        {
            // Example: if the table maps "Purge" to true, SetValve("Purge") calls TurnValve(true),
            // while a mode not in the table leaves the valve untouched.
            if (_valveActionDic.TryGetValue(module, out var value))
            {
                return _valve.TurnValve(value, out reson);
            }
            else
            {
                reson = "Valve no need to set:" + Name ;
                return true;
            }
        }
    }
}
