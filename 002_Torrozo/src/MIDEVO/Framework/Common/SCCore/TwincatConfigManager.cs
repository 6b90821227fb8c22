/*
 * Keeps a map from module-qualified setpoint names to their config type, fills it from each
 * module's XML definition, and pushes configured values to the PLC. SetConfigMap must run for a
 * module whose TwincatAdoManager is already registered in TwincatAdoObjectManager, and before that
 * manager connects, because it also queues the PLC variable names the manager opens handles for on
 * connect. Initialize then walks every system config and calls SetValue. SetValue writes only keys
 * present in the map, converts the value to the type the PLC expects, and reads back the matching
 * PV to log a mismatch. If Initialize runs before a manager reports Connected, its writes are
 * refused and logged.
 */
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;
using MIDEVO.Framework.Common.Twincat;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace MIDEVO.Framework.Common.SCCore
{
    // Process configuration data. When startup, set all configuration data to process module.
    public class TwincatConfigManager : Singleton<TwincatConfigManager>
    {
        /// <summary>
        /// Root prefix for PLC variable names; GetTwincatVariableName and SetValue both prepend it,
        /// so map key Mod1.Temp becomes PLC name MAIN.Mod1.Temp.
        /// </summary>
        string PREFIX = "MAIN";

        /// <summary>
        /// Contains all Twincat Module configurations.
        /// </summary>
        public Dictionary<string, string> _TwincatConfigs = new Dictionary<string, string>();

        /// <summary>
        /// Initialize
        /// </summary>
        public void Initialize()
        {
            // initialize each config value, if without, set default value
            SetAllConfigValue();
        }

        /// <summary>
        /// Set value to twincat. The SetPoint name in Configuration xml corresponds to the Process.Module name in Twincat.
        /// Parameters:
        /// key: SetPoint Name
        /// value: Data value
        /// type: Data value Type.
        /// </summary>
        public void SetValue(string key, object value, string type)
        {
            // keyWithSV starts as the caller's key and ends as the name actually written, after
            // the SV and simulator adjustments below.
            string keyWithSV = key;
            // The module key is the key's first part, the module name SetConfigMap registers.
            var moduleName = keyWithSV.Split('.')[0];
            // check contains keyWithSV
            if (_TwincatConfigs.Keys.Contains(keyWithSV + ".SV"))
            {
                // Group items are registered as Name.MinSV, MaxSV, PV and SV, so a plain group key
                // such as Mod1.Temp is redirected to Mod1.Temp.SV; non-group keys are written as
                // given.
                keyWithSV = key + ".SV";
            }

            // When set SV in monitor view and simulator, the name use simulator name prefix
            var splitString = key.Split('.');
            // A three-part key whose first part contains Simulator has its first two parts
            // swapped, e.g. Simulator.Mod1.Temp becomes Mod1.Simulator.Temp with module Mod1; this
            // replaces keyWithSV entirely, so the .SV redirect above is not kept.
            if (splitString.Length == 3 && splitString[0].Contains("Simulator"))
            {
                keyWithSV = splitString[1] + "." + splitString[0] + "." + splitString[2];
                moduleName = splitString[1];
            }
            // Keys never registered by SetConfigMap are ignored without a log, which lets
            // SetAllConfigValue offer every system config, including .MaxSV and .MinSV names for
            // items that have no group.
            if (!_TwincatConfigs.Keys.Contains(keyWithSV))
            {
                return;
            }

            // A module with no registered manager also makes the call do nothing.
            TwincatAdoManager adoManager = TwincatAdoObjectManager.Instance.GetModuleAdoManager(moduleName);
            if (adoManager != null)
            {
                // The converted value fixes what is sent to the PLC and also supplies the type
                // used for the PV read-back below.
                object setValue = GetConfigValue(value, type);
                // The write name is MAIN plus the map key, matching the output names SetConfigMap
                // queued, so it resolves to a handle only if the manager connected after that
                // subscription; failures are already logged inside WriteValue.
                var (result, errorCode) = adoManager.WriteValue(PREFIX + "." + keyWithSV, setValue);
                if (!result)
                {
                    return;
                }
                // Read to compare SV and PV value 
                if (!_TwincatConfigs.Keys.Contains(key + ".PV"))
                {
                    return;
                }
                // The read-back uses the original key plus .PV (e.g. Mod1.Temp.PV), which
                // SetConfigMap subscribed as an input for group items; the runtime type of
                // setValue, such as Int32 or Double, is passed so ReadAny returns a value of the
                // same kind.
                var (result2, resultValue) = adoManager.ReadValue(PREFIX + "." + key + ".PV", setValue.GetType());
                if (!result2 || resultValue == null)
                {
                    return;
                }

                // Both sides are rendered with ToString, so a Double written as 2.5 and read back
                // as 2.5 matches, while any difference in the text counts as a failed write.
                if (resultValue.ToString() != setValue.ToString())
                {
                    // In simulator mode a mismatch is not logged.
                    if (!SC.GetValue<bool>("System.IsSimulatorMode"))
                    {
                        LOG.Write(eEvent.ERR_TWINCAT, moduleName, new string[] { "Twincat write variable " + key + " error" });
                    }
                }
            }
        }

        /// <summary>
        /// Get config value.
        /// </summary>
        private object GetConfigValue(object value, string valueType)
        {
            // valueType is the config type name; Bool, Integer and Double go through Convert,
            // which accepts strings such as "true" or "12" but throws FormatException on text it
            // cannot parse, and SetValue does not catch that.
            switch (valueType)
            {
                case "Bool":
                    return Convert.ToBoolean(value);
                case "Integer":
                    return Convert.ToInt32(value);
                case "Double":
                    return Convert.ToDouble(value);
                case "String":
                    {
                        // Set length to 81. 
                        // The length is fixed in Twincat, but length is defined in XML, so here add fixed length.
                        var stringLength = 81;
                        // Example: "abc" gives 3 bytes, copied into an 81-byte array whose other
                        // 78 bytes stay zero; text of 81 bytes or more is returned at its own
                        // length, not truncated.
                        byte[] bytes = Encoding.UTF8.GetBytes(value.ToString());
                        if (bytes.Length < stringLength)
                        {
                            byte[] arr = new byte[stringLength];
                            Array.Copy(bytes, arr, bytes.Length);
                            bytes = arr;
                        }

                        return bytes;
                    }
                // Any other type name, including Group, passes the value through unchanged and
                // leaves its encoding to the ADS write.
                default:
                    return value;
            }
        }

        /// <summary>
        /// Set module configruation value
        /// </summary>
        /// <param name="xmlPathFile"></param>
        /// <param name="module"></param>
        public void SetConfigMap(string xmlPathFile, string module)
        {
            // The whole file is loaded first, so a missing file or invalid XML throws before any
            // item is registered.
            XmlDocument doc = new XmlDocument();
            doc.Load(xmlPathFile);
            // Only items directly under these five list nodes are read; BOOL, REAL and STRING
            // items are registered as single outputs, while INT and LREAL items may expand as
            // groups.
            XmlNodeList setpointNodes = doc.SelectNodes("CONFIG_DEFINE/BOOL_TYPE/BOOL_ITEM");
            XmlNodeList intSetpointNodes = doc.SelectNodes("CONFIG_DEFINE/INT_TYPE/INT_ITEM");
            XmlNodeList realSetpointNodes = doc.SelectNodes("CONFIG_DEFINE/REAL_TYPE/REAL_ITEM");
            XmlNodeList lrealSetpointNodes = doc.SelectNodes("CONFIG_DEFINE/LREAL_TYPE/LREAL_ITEM");
            XmlNodeList stringSetpointNodes = doc.SelectNodes("CONFIG_DEFINE/STRING_TYPE/STRING_ITEM");
            foreach (var item in setpointNodes) // BOOL PV
            {
                XmlElement xe = (item as XmlElement);
                if (xe != null)
                {
                    string name = xe.GetAttribute("Name");
                    string type = xe.GetAttribute("ConfigType");

                    // Items without a Name attribute are skipped; the name is trimmed so padded
                    // attributes map to the same key.
                    if (!string.IsNullOrEmpty(name))
                    {
                        name = name.Trim();
                        // With an empty module the map key is the bare name, but
                        // GetTwincatVariableName still inserts the empty module, giving a PLC name
                        // such as MAIN..Temp.
                        string pathname = string.IsNullOrEmpty(module) ? name : (module + "." + name);

                        // Dictionary.Add throws ArgumentException on a key already present, so a
                        // name repeated across the lists, or a module loaded twice, stops the rest
                        // of the file from being registered.
                        _TwincatConfigs.Add(pathname, type);
                        // The manager is looked up per item; without one the item is still kept in
                        // the map but no PLC variable is queued, and SetValue later returns early
                        // for it.
                        var adoManager = TwincatAdoObjectManager.Instance.GetModuleAdoManager(module);
                        if (adoManager != null)
                        {
                            // Setpoints the host writes are queued as outputs, so the manager
                            // creates write handles for them when it connects.
                            adoManager.SubscribeOutput(GetTwincatVariableName(module, name));
                        }
                    }
                }
            }

            foreach (var item in intSetpointNodes)
            {
                XmlElement xe = (item as XmlElement);
                if (xe != null)
                {
                    string name = xe.GetAttribute("Name");
                    string type = xe.GetAttribute("ConfigType");
                    if (!string.IsNullOrEmpty(name))
                    {
                        name = name.Trim();
                        string pathname = string.IsNullOrEmpty(module) ? name : (module + "." + name);

                        // A Group item stands for four PLC variables, Name.MinSV, Name.MaxSV,
                        // Name.PV and Name.SV, each added to the map with type Group.
                        if (type == "Group")
                        {
                            string[] groupNames = new string[] { "MinSV", "MaxSV", "PV", "SV" };
                            foreach (var groupName in groupNames)
                            {
                                string pathName = pathname + "." + groupName;
                                string itemName = name + "." + groupName;

                                _TwincatConfigs.Add(pathName, type);
                                var adoManager = TwincatAdoObjectManager.Instance.GetModuleAdoManager(module);
                                if (adoManager != null)
                                {
                                    // PV is the only member the host reads back, so it gets a read
                                    // handle; the limits and SV get write handles.
                                    if (groupName == "PV")
                                    {
                                        adoManager.SubscribeInput(GetTwincatVariableName(module, itemName));
                                    }
                                    else
                                    {
                                        adoManager.SubscribeOutput(GetTwincatVariableName(module, itemName));
                                    }
                                }
                            }
                        }
                        else
                        {
                            _TwincatConfigs.Add(pathname, type);
                            var adoManager = TwincatAdoObjectManager.Instance.GetModuleAdoManager(module);
                            if (adoManager != null)
                            {
                                adoManager.SubscribeOutput(GetTwincatVariableName(module, name));
                            }
                        }
                    }
                }
            }
            // REAL items are never expanded, even when their ConfigType is Group.
            foreach (var item in realSetpointNodes)
            {
                XmlElement xe = item as XmlElement;
                if (xe != null)
                {
                    string name = xe.GetAttribute("Name");
                    string type = xe.GetAttribute("ConfigType");
                    if (!string.IsNullOrEmpty(name))
                    {
                        name = name.Trim();
                        string pathname = string.IsNullOrEmpty(module) ? name : (module + "." + name);

                        _TwincatConfigs.Add(pathname, type);
                        var adoManager = TwincatAdoObjectManager.Instance.GetModuleAdoManager(module);
                        if (adoManager != null)
                        {
                            adoManager.SubscribeOutput(GetTwincatVariableName(module, name));
                        }
                    }
                }
            }
            // LREAL items follow the same group rule as INT items.
            foreach (var item in lrealSetpointNodes)
            {
                XmlElement xe = item as XmlElement;
                if (xe != null)
                {
                    string name = xe.GetAttribute("Name");
                    string type = xe.GetAttribute("ConfigType");
                    if (!string.IsNullOrEmpty(name))
                    {
                        name = name.Trim();
                        string pathname = string.IsNullOrEmpty(module) ? name : (module + "." + name);
                        if (type == "Group")
                        {
                            string[] groupNames = new string[] { "MinSV", "MaxSV", "PV", "SV" };
                            foreach (var groupName in groupNames)
                            {
                                string pathName = pathname + "." + groupName;
                                string itemName = name + "." + groupName;
                                _TwincatConfigs.Add(pathName, type);
                                var adoManager = TwincatAdoObjectManager.Instance.GetModuleAdoManager(module);
                                if (adoManager != null)
                                {
                                    if (groupName == "PV")
                                    {
                                        adoManager.SubscribeInput(GetTwincatVariableName(module, itemName));
                                    }
                                    else
                                    {
                                        adoManager.SubscribeOutput(GetTwincatVariableName(module, itemName));
                                    }
                                }
                            }
                        }
                        else
                        {
                            _TwincatConfigs.Add(pathname, type);
                            var adoManager = TwincatAdoObjectManager.Instance.GetModuleAdoManager(module);
                            if (adoManager != null)
                            {
                                adoManager.SubscribeOutput(GetTwincatVariableName(module, name));
                            }
                        }
                    }
                }
            }

            // STRING items are outputs only; their values are sent as the padded byte arrays built
            // in GetConfigValue.
            foreach (var item in stringSetpointNodes)
            {
                XmlElement xe = item as XmlElement;
                if (xe != null)
                {
                    string name = xe.GetAttribute("Name");
                    string type = xe.GetAttribute("ConfigType");
                    if (!string.IsNullOrEmpty(name))
                    {
                        name = name.Trim();
                        string pathname = string.IsNullOrEmpty(module) ? name : (module + "." + name);
                        _TwincatConfigs.Add(pathname, type);
                        var adoManager = TwincatAdoObjectManager.Instance.GetModuleAdoManager(module);
                        if (adoManager != null)
                        {
                            adoManager.SubscribeOutput(GetTwincatVariableName(module, name));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds PREFIX.module.name, e.g. MAIN.Mod1.Temp.SV for item Temp.SV; with PREFIX set to
        /// MAIN the bare-name branch is not reached.
        /// </summary>
        private string GetTwincatVariableName(string module, string name)
        {
            if (!string.IsNullOrEmpty(PREFIX))
            {
                return PREFIX + "." + module + "." + name;
            }
            return name;
        }

        /// <summary>
        /// Write all value to the plc
        /// </summary>
        private void SetAllConfigValue()
        {
            // Each config carries PathName, Type, Default, Max and Min; items with an empty
            // Default are skipped entirely, their limits included.
            var configs = SystemConfigManager.Instance.GetAllConfigs();
            foreach (var item in configs)
            {
                if (item.Default == "" ) continue;
                // If exists Max Min, write to twincat
                if (item.Max != "")
                {
                    // Limits are sent as PathName.MaxSV and PathName.MinSV, which only reach the
                    // PLC for group items registered with those members.
                    SetValue(item.PathName + ".MaxSV", item.Max, item.Type);
                }
                if (item.Min != "")
                {
                    SetValue(item.PathName + ".MinSV", item.Min, item.Type);
                }

                // Get config. If exists, set to twincat. If not, set default.
                var value = SystemConfigManager.Instance.GetConfigValueAsObject(item.PathName);
                // A stored value takes precedence over the default; either way SetValue converts
                // it by the item's Type.
                if (value != null)
                {
                    SetValue(item.PathName, value, item.Type);
                }
                else
                {
                    SetValue(item.PathName, item.Default, item.Type);
                }
            }
        }
    }
}
