/*
 * Keeps a map from flat text keys to (owner object, property) pairs over a tree of nested
 * parameter node classes, so values can be read and written by key. It also turns dispense
 * configuration text into per-nozzle DispenseConfig entries. Keys are registered first, either by
 * RetrieveAll calling the virtual SetKeys, by the recursive SetKeys(Type, prefix, parent) walk, or
 * one at a time by AddKey. GetKeys, GetValue, GetScValue and Update only see keys already in the
 * map, and Update writes converted text back into the live node objects the map points at. The
 * nested node classes mirror framework types of the same names, and their SetParameterValue and
 * Changed methods copy node values into those framework objects, with the ModuleBase fields copied
 * before the module-specific ones.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace MIDEVO.Framework.Common.Utilities
{
    /// <summary>
    /// Holds the key map that the methods below share. Inside this class the nested type names
    /// shadow the same-named types of MIDEVO.Framework.Common.Utilities, so those outer types are
    /// written with their full namespace.
    /// </summary>
    public class SCValue
    {
        /// <summary>
        /// 获取Node节点中的喷胶配置(COT  ADH  DEV)
        /// </summary>
        /// <param name="strFileDispense">Node节点中喷胶配置字符串</param>
        /// <param name="noduleName">Node名称  提供 COT  ADH  DEV</param>
        /// <returns>喷胶配置名称和值</returns>
        public Dictionary<string, DispenseConfig> GetDispenseConfigs(string strFileDispense, string noduleName)
        {
            // Builds one entry per configured nozzle name of the chosen node kind. The text is
            // parsed into a name-to-settings table, then only the non-empty names in the
            // ParameterManager array for COT, DEV or ADH are looked up and wrapped in
            // DispenseConfig. Text entries whose names are not in that array are ignored.
            Dictionary<string, DispenseConfig> Result = new Dictionary<string, DispenseConfig>();

            // Null and empty text skip parsing entirely and fall through to the default pass
            // below, which gives every non-empty nozzle name a default DispenseConfig.
            if (strFileDispense != null && strFileDispense != "")
            {
                //以换行符进行分割
                string[] valueStr = strFileDispense.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);

                // Lines are separated only by "\r\n". Text using a bare "\n" stays one line, and
                // blank lines are dropped by RemoveEmptyEntries.
                Dictionary<string, string> newDic = new Dictionary<string, string>();
                for (int i = 0; i < valueStr.Length; i++)
                {
                    //再根据=分割，把喷胶配置作为字典的KEY，配置作为字典的值保存
                    //类似DMY:X=59.654,Y=0.000
                    string[] strKv = valueStr[i].Split(':');
                    // The key is the part before the first colon, and the value is only the second
                    // piece. "DMY:X=59.654,Y=0.000" gives key "DMY" and value "X=59.654,Y=0.000",
                    // while "A:B:C" keeps just "B". A line with no colon throws
                    // IndexOutOfRangeException, and a repeated name throws ArgumentException from
                    // Add, so one bad line aborts the whole call.
                    newDic.Add(strKv[0], strKv[1]);
                }
                //加入使用到的喷头配置，如果为正常取XML的Node中的喷头配置，如果为空那么返回未保存的配置
                switch (noduleName)
                {
                    case "COT":
                        // Empty entries in the nozzle array are skipped. Every non-empty name must
                        // appear in the parsed text, otherwise the indexer throws
                        // KeyNotFoundException instead of falling back to defaults. A name
                        // repeated in the array throws from Result.Add. The DEV and ADH branches
                        // work the same way.
                        for (int i = 0; i < ParameterManager.COTDispenseNozzleStrs.Length; i++)
                        {
                            if (ParameterManager.COTDispenseNozzleStrs[i] != "")
                            {
                                Result.Add(ParameterManager.COTDispenseNozzleStrs[i], new DispenseConfig(newDic[ParameterManager.COTDispenseNozzleStrs[i]]));
                            }
                        }
                        break;
                    case "DEV":
                        for (int i = 0; i < ParameterManager.DEVDispenseNozzleStrs.Length; i++)
                        {
                            if (ParameterManager.DEVDispenseNozzleStrs[i] != "")
                            {
                                Result.Add(ParameterManager.DEVDispenseNozzleStrs[i], new DispenseConfig(newDic[ParameterManager.DEVDispenseNozzleStrs[i]]));
                            }
                        }
                        break;
                    case "ADH":
                        for (int i = 0; i < ParameterManager.ADHDispenseNozzleStrs.Length; i++)
                        {
                            if (ParameterManager.ADHDispenseNozzleStrs[i] != "")
                            {
                                Result.Add(ParameterManager.ADHDispenseNozzleStrs[i], new DispenseConfig(newDic[ParameterManager.ADHDispenseNozzleStrs[i]]));
                            }
                        }
                        break;
                    // Any other node name adds nothing here, leaving Result empty so the default
                    // pass runs. That pass also adds nothing for such a name, so the caller gets
                    // an empty dictionary.
                    default:
                        break;
                }
            }
            //为空时 添加默认值
            if (strFileDispense == null || strFileDispense == "" || Result.Count == 0)
            {
                // Runs for missing text, or when parsing produced no entries. Parsing produces
                // none when all nozzle names for the node are empty or the node name is unknown,
                // and in those cases this pass adds nothing either. Because Result is still empty
                // here, Add cannot collide with entries from the first pass.
                switch (noduleName)
                {
                    case "COT":
                        for (int i = 0; i < ParameterManager.COTDispenseNozzleStrs.Length; i++)
                        {
                            if (ParameterManager.COTDispenseNozzleStrs[i] != "")
                            {
                                // The parameterless DispenseConfig gives each listed nozzle an
                                // entry even though no saved settings exist for it.
                                Result.Add(ParameterManager.COTDispenseNozzleStrs[i], new DispenseConfig());
                            }
                        }
                        break;
                    case "DEV":
                        for (int i = 0; i < ParameterManager.DEVDispenseNozzleStrs.Length; i++)
                        {
                            if (ParameterManager.DEVDispenseNozzleStrs[i] != "")
                            {
                                Result.Add(ParameterManager.DEVDispenseNozzleStrs[i], new DispenseConfig());
                            }
                        }
                        break;
                    case "ADH":
                        for (int i = 0; i < ParameterManager.ADHDispenseNozzleStrs.Length; i++)
                        {
                            if (ParameterManager.ADHDispenseNozzleStrs[i] != "")
                            {
                                Result.Add(ParameterManager.ADHDispenseNozzleStrs[i], new DispenseConfig());
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            // The same set of nozzle names comes back whether settings were parsed or defaulted,
            // so callers can index by nozzle name without checking which path ran.
            return Result;
        }


        /// <summary>
        /// key: node+"_"+fieldname
        /// </summary>
        protected Dictionary<string, Tuple<object, PropertyInfo>> _fieldMap = new Dictionary<string, Tuple<object, PropertyInfo>>();

        /// <summary>
        /// Returns a copy of the keys registered at call time, so later registrations do not change
        /// the returned list. Keys added by SetKeys(Type, ...) are dotted, while keys added by
        /// AddKey are joined with underscores.
        /// </summary>
        public List<string> GetKeys()
        {
            return _fieldMap.Keys.ToList();
        }

        /// <summary>
        /// Registers one key of the form PropertyName_FieldName by searching two levels: each
        /// public property of the runtime object, then each public property of that property's
        /// current value. For a property Module1 holding an object with SlotPitch,
        /// "Module1_SlotPitch" is bound to that object and its SlotPitch property. A key that
        /// matches nothing leaves the map unchanged and raises no error.
        /// </summary>
        public void AddKey(string key)
        {
            PropertyInfo[] properties = this.GetType().GetProperties();
            foreach (PropertyInfo property in properties)
            {
                object node = property.GetValue(this, null);
                // Reads the live value, so a property currently holding null throws
                // NullReferenceException here. The key is bound to the instance returned now, and
                // replacing the property later with a new instance does not rebind it.
                foreach (PropertyInfo field in node.GetType().GetProperties())
                {
                    string name = string.Format("{0}_{1}", property.Name, field.Name);
                    if (key == name)
                    {
                        // Indexer assignment overwrites an earlier binding for the same key, and
                        // the return stops the search at the first match in property order.
                        _fieldMap[name] = Tuple.Create(node, field);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing in this class. RetrieveAll calls it, so the key set it produces depends on
        /// an override.
        /// </summary>
        public virtual void SetKeys()
        {
        }

        /// <summary>
        /// Walks the public properties of the given type depth first, building prefixes from
        /// property names. Only double, string, bool and int properties become keys, and every
        /// other property type is descended into. Each key is bound to objParent, the instance that
        /// owns the leaf property, so later Update and GetValue calls act on that instance.
        /// </summary>
        public void SetKeys(Type type, string prefix, object objParent)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            PropertyInfo[] properties = type.GetProperties();
            foreach (PropertyInfo property in properties)
            {
                Type propertyType = property.PropertyType;
                object value = null;
                // When objParent is null, nothing is read and every leaf below it is registered
                // with a null owner. The same happens below a property that currently holds null,
                // and Update skips such keys.
                if (objParent != null)
                    value = property.GetValue(objParent, null);

                // The leaf test is an exact type match. Any other type, including long, float,
                // enum or nullable types, is treated as a nested node, and its own public
                // properties are walked instead.
                if (propertyType != typeof(double) && propertyType != typeof(string) && propertyType != typeof(bool) && propertyType != typeof(int))
                {
                    string name = property.Name;
                    // Appends the property name and an underscore. Starting from prefix "CSB_",
                    // the Module1 property recurses with "CSB_Module1_", and its
                    // TransferArmPosition with "CSB_Module1_TransferArmPosition_".
                    SetKeys(propertyType, prefix + name + "_", value);
                }
                else
                {
                    // Every underscore, including any inside a property name, becomes a dot.
                    // "CSB_Module1_" plus SlotPitch gives "CSB.Module1.SlotPitch", so keys from
                    // this path differ in form from those AddKey builds.
                    string key = (prefix + property.Name).Replace("_", ".");
                    // Rerunning the walk rebinds an existing key to the owner instance found this
                    // time instead of adding a duplicate.
                    if (_fieldMap.Keys.Contains(key))
                    {
                        _fieldMap[key] = Tuple.Create(objParent, property);
                    }
                    else
                    {
                        _fieldMap.Add(key, Tuple.Create(objParent, property));
                    }
                }
            }
        }

        /// <summary>
        /// Returns each matching registered key with its current value as text, so callers can show
        /// or compare values without knowing the property types.
        /// </summary>
        public virtual Dictionary<string, string> GetScValue(string type, string filter)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (KeyValuePair<string, Tuple<object, PropertyInfo>> item in _fieldMap)
            {
                // A case-sensitive ordinal substring test. Filter "Module1" also matches keys
                // containing "Module10" through "Module19", an empty filter selects all keys, and
                // a null filter throws ArgumentNullException.
                if (item.Key.Contains(filter))
                {
                    // A null property value yields a null string rather than an exception, and
                    // numbers are rendered with ToString in the current culture.
                    result.Add(item.Key, item.Value.Item2.GetValue(item.Value.Item1)?.ToString());
                }
            }
            return result;
        }

        public virtual void SetParameterValue(Parameter parameter)
        {
        }

        /// <summary>
        /// Fills the key map through the virtual SetKeys. RetrieveAll itself does not clear
        /// _fieldMap before doing so.
        /// </summary>
        public void RetrieveAll()
        {
            SetKeys();
        }

        /// <summary>
        /// Entries whose key is not registered are skipped. Each value is passed on as text through
        /// ToString, and a null value is passed on as null.
        /// </summary>
        public void Update(Dictionary<string, object> result)
        {
            if (result == null)
                return;

            foreach (KeyValuePair<string, object> item in result)
            {
                if (_fieldMap.ContainsKey(item.Key))
                {
                    // The value travels as text: a boxed 1.5 is passed as its current-culture
                    // string and parsed back by Convert in the string overload, which also picks
                    // the target type.
                    Update(item.Key, item.Value?.ToString());
                }
            }
        }

        /// <summary>
        /// Writes one value into the bound property after converting the text to the property's
        /// declared type. Only double, int, string and bool properties are written, and properties
        /// of any other type are left untouched.
        /// </summary>
        public void Update(string key, string value)
        {
            if (!_fieldMap.ContainsKey(key))
                return;
            // Skips keys registered with a null owner, which SetKeys produces below a null parent.
            if (_fieldMap[key].Item1 == null)
                return;

            // Conversion or setter failures are swallowed. A bad value leaves the property at its
            // previous value, and the caller gets no signal.
            try
            {
                if (_fieldMap[key].Item2.PropertyType == typeof(double))
                {
                    _fieldMap[key].Item2.SetValue(_fieldMap[key].Item1, Convert.ToDouble(value));
                }
                else if (_fieldMap[key].Item2.PropertyType == typeof(int))
                {
                    // Convert.ToInt32 accepts only whole-number text. "12" writes 12, while "12.0"
                    // raises FormatException, which the catch ignores; null writes 0.
                    _fieldMap[key].Item2.SetValue(_fieldMap[key].Item1, Convert.ToInt32(value));
                }
                else if (_fieldMap[key].Item2.PropertyType == typeof(string))
                {
                    // Text is stored as given, including null.
                    _fieldMap[key].Item2.SetValue(_fieldMap[key].Item1, value);
                }
                else if (_fieldMap[key].Item2.PropertyType == typeof(bool))
                {
                    // Convert.ToBoolean accepts "True" or "false" in any letter case. "1" or "yes"
                    // fails and is ignored, and null writes false.
                    _fieldMap[key].Item2.SetValue(_fieldMap[key].Item1, Convert.ToBoolean(value));
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Takes a snapshot of every registered key with its current value, boxed in the property's
        /// own type rather than converted to text.
        /// </summary>
        public Dictionary<string, object> GetValue()
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            foreach (KeyValuePair<string, Tuple<object, PropertyInfo>> item in _fieldMap)
            {
                result[item.Key] = item.Value.Item2.GetValue(item.Value.Item1, null);
            }
            return result;
        }


        /// <summary>
        /// Node layout that SetKeys walks. Every property starts with a new instance, so a walk
        /// over a fresh object reaches real owners rather than null ones. Module0 uses the arm
        /// layout, and Module1 to Module5 use UNCModule.
        /// </summary>
        public class CSB : INode
        {
            public ArmPosition AccessHomePosition { get; set; } = new ArmPosition();
            public ArmPosition WaferCheckPosition { get; set; } = new ArmPosition();
            public ArmModule Module0 { get; set; } = new ArmModule();
            public UNCModule Module1 { get; set; } = new UNCModule();
            public UNCModule Module2 { get; set; } = new UNCModule();
            public UNCModule Module3 { get; set; } = new UNCModule();
            public UNCModule Module4 { get; set; } = new UNCModule();
            public UNCModule Module5 { get; set; } = new UNCModule();
        }


        /// <summary>
        /// Unlike the module classes, this type has its own SetParameterValue that fills an
        /// existing framework ArmPosition passed in by the caller.
        /// </summary>
        public class ArmPosition
        {
            public int X1 { get; set; }
            public int X2 { get; set; }
            public int X3 { get; set; }


            /// <summary>
            /// Copies X1, X2 and X3 into the caller's framework object. Nothing is returned, and no
            /// other field of the target changes.
            /// </summary>
            public void SetParameterValue(MIDEVO.Framework.Common.Utilities.ArmPosition armPosition)
            {
                armPosition.X1 = X1;
                armPosition.X2 = X2;
                armPosition.X3 = X3;
            }

        }

        /// <summary>
        /// Module1 to Module4 use the COT/DEV layout, and Module7 and Module8 use the linked layout
        /// with a second transfer position. The rest, up to Module29, use the CPL/ADH layout, and
        /// under SetKeys each gets its own key branch such as "Module7.LinkTransferArmPosition...".
        /// </summary>
        public class PRB1 : INode
        {
            public ArmPosition AccessHomePosition { get; set; } = new ArmPosition();
            public ArmPosition WaferCheckPosition { get; set; } = new ArmPosition();
            public ArmModule Module0 { get; set; } = new ArmModule();
            public COTAndDEVMoudle Module1 { get; set; } = new COTAndDEVMoudle();
            public COTAndDEVMoudle Module2 { get; set; } = new COTAndDEVMoudle();
            public COTAndDEVMoudle Module3 { get; set; } = new COTAndDEVMoudle();
            public COTAndDEVMoudle Module4 { get; set; } = new COTAndDEVMoudle();
            public CPLOrADHModule Module5 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module6 { get; set; } = new CPLOrADHModule();
            public LinkCPLOrADHModule Module7 { get; set; } = new LinkCPLOrADHModule();
            public LinkCPLOrADHModule Module8 { get; set; } = new LinkCPLOrADHModule();
            public CPLOrADHModule Module9 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module10 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module11 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module12 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module13 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module14 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module15 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module16 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module17 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module18 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module19 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module20 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module21 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module22 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module23 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module24 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module25 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module26 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module27 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module28 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module29 { get; set; } = new CPLOrADHModule();
        }

        /// <summary>
        /// Same layout as PRB1, except that Module7 and Module8 use plain CPLOrADHModule, so no
        /// link transfer keys are produced for them.
        /// </summary>
        public class PRB2 : INode
        {
            public ArmPosition AccessHomePosition { get; set; } = new ArmPosition();
            public ArmPosition WaferCheckPosition { get; set; } = new ArmPosition();
            public ArmModule Module0 { get; set; } = new ArmModule();
            public COTAndDEVMoudle Module1 { get; set; } = new COTAndDEVMoudle();
            public COTAndDEVMoudle Module2 { get; set; } = new COTAndDEVMoudle();
            public COTAndDEVMoudle Module3 { get; set; } = new COTAndDEVMoudle();
            public COTAndDEVMoudle Module4 { get; set; } = new COTAndDEVMoudle();
            public CPLOrADHModule Module5 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module6 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module7 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module8 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module9 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module10 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module11 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module12 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module13 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module14 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module15 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module16 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module17 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module18 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module19 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module20 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module21 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module22 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module23 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module24 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module25 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module26 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module27 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module28 { get; set; } = new CPLOrADHModule();
            public CPLOrADHModule Module29 { get; set; } = new CPLOrADHModule();
        }

        /// <summary>
        /// Module1 to Module5 use IFBMoudle, which adds only a transfer arm position to the
        /// ModuleBase fields.
        /// </summary>
        public class IFB : INode
        {
            public ArmPosition AccessHomePosition { get; set; } = new ArmPosition();
            public ArmPosition WaferCheckPosition { get; set; } = new ArmPosition();
            public ArmModule Module0 { get; set; } = new ArmModule();
            public IFBMoudle Module1 { get; set; } = new IFBMoudle();
            public IFBMoudle Module2 { get; set; } = new IFBMoudle();
            public IFBMoudle Module3 { get; set; } = new IFBMoudle();
            public IFBMoudle Module4 { get; set; } = new IFBMoudle();
            public IFBMoudle Module5 { get; set; } = new IFBMoudle();
        }
        /// <summary>
        /// Arm module with six axis blocks, which its SetParameterValue turns into the device
        /// module's axis list.
        /// </summary>
        public class ArmModule : ModuleBase, INode
        {
            public string TransferArm { get; set; }
            /// <summary>
            /// The base copy runs first, so name, sync, material count, start slot and AGV fields
            /// are set before the axis list is rebuilt.
            /// </summary>
            public override void SetParameterValue(DeviceModule deviceModule)
            {
                base.SetParameterValue(deviceModule);
                // Clearing first keeps repeated calls from growing the list. The axes are then
                // added in the fixed order X1, X2, X3, Y, Z, R, so index 0 is X1 and index 5 is R.
                deviceModule.ArmAxisList.Clear();
                deviceModule.ArmAxisList.Add(X1axis.ChangedArmAxis());
                deviceModule.ArmAxisList.Add(X2axis.ChangedArmAxis());
                deviceModule.ArmAxisList.Add(X3axis.ChangedArmAxis());
                deviceModule.ArmAxisList.Add(Yaxis.ChangedArmAxis());
                deviceModule.ArmAxisList.Add(Zaxis.ChangedArmAxis());
                deviceModule.ArmAxisList.Add(Raxis.ChangedArmAxis());


            }
            public ArmAxis X1axis { get; set; } = new ArmAxis();
            public ArmAxis X2axis { get; set; } = new ArmAxis();
            public ArmAxis X3axis { get; set; } = new ArmAxis();
            public ArmAxis Yaxis { get; set; } = new ArmAxis();
            public ArmAxis Zaxis { get; set; } = new ArmAxis();
            public ArmAxis Raxis { get; set; } = new ArmAxis();
        }
        public class UNCModule : ModuleBase, INode
        {
            public string MappingType { get; set; }
            public int WaferThickness { get; set; }
            public int PositiveTolerance { get; set; }
            public int NegativeTolerance { get; set; }
            public int FirstSlotposition { get; set; }
            public string SlotEditingType { get; set; }
            public int SlotPitch { get; set; }
            public int MappingStartPosition { get; set; }
            public int MappingEndPosition { get; set; }

            public int SlotNo { get; set; }


            /// <summary>
            /// After the common fields, copies the mapping and slot settings one to one.
            /// MappingType and SlotEditingType go into CurrentValue of objects the device module
            /// already holds, so those objects must exist.
            /// </summary>
            public override void SetParameterValue(DeviceModule deviceModule)
            {
                base.SetParameterValue(deviceModule);
                deviceModule.MappingType.CurrentValue = this.MappingType;
                deviceModule.WaferThickness = this.WaferThickness;
                deviceModule.PositiveTolerance = this.PositiveTolerance;
                deviceModule.NegativeTolerance = this.NegativeTolerance;
                deviceModule.FirstSlotposition = this.FirstSlotposition;
                deviceModule.SlotEditingType.CurrentValue = this.SlotEditingType;
                deviceModule.SlotPitch = this.SlotPitch;
                deviceModule.MappingStartPosition = this.MappingStartPosition;
                deviceModule.MappingEndPosition = this.MappingEndPosition;
                deviceModule.SlotNo = this.SlotNo;
                // Replaces the device module's transfer arm position with a newly built framework
                // object on each call.
                deviceModule.ParameterTransferArmPosition = this.TransferArmPosition.ChangedTransferArmPosition();
            }
            public TransferArmPosition TransferArmPosition { get; set; } = new TransferArmPosition(); //只是有些是Node节点有些是Child Node   本质上是一样的
        }

        /// <summary>
        /// The temperature, band and PID settings are plain properties, so SetKeys exposes each of
        /// them as a key. SetParameterValue below forwards only the ModuleBase fields and the
        /// transfer arm position.
        /// </summary>
        public class CPLOrADHModule : ModuleBase, INode
        {
            public string ControlForm { get; set; }
            public double InitialData { get; set; }
            public double OverTemp { get; set; }
            public double SettlingDetermineTime { get; set; }
            public double SettlingTimeOut { get; set; }
            public double UsePointOffset { get; set; }
            public string BandStartMonitorForm { get; set; }
            public string BandInvalidTime { get; set; }
            public string BandProcessMonitorForm { get; set; }
            public string BandDeterminationTime { get; set; }
            public string BandProcessValue { get; set; }
            public string BandProcessPIDSetFormat { get; set; }
            public string BandProcessPIDP { get; set; }
            public string BandProcessPIDI { get; set; }
            public string BandProcessPIDD { get; set; }
            public string BandProcessOffset { get; set; }
            public string BandProcessOffsetValue { get; set; }
            public string AConstant { get; set; }
            public string SetValue { get; set; }
            public string RangeValueMin { get; set; }
            public string RangeValueMax { get; set; }
            public string DispenseConfig { get; set; }
            public override void SetParameterValue(DeviceModule deviceModule)
            {
                base.SetParameterValue(deviceModule);
                deviceModule.ParameterTransferArmPosition = this.TransferArmPosition.ChangedTransferArmPosition();
            }

            public TransferArmPosition TransferArmPosition { get; set; } = new TransferArmPosition();
        }

        /// <summary>
        /// Inherits all CPL/ADH properties, including TransferArmPosition, because GetProperties
        /// returns inherited public properties. SetKeys therefore gives this type both a
        /// TransferArmPosition branch and a LinkTransferArmPosition branch.
        /// </summary>
        public class LinkCPLOrADHModule : CPLOrADHModule, INode
        {
            public override void SetParameterValue(DeviceModule deviceModule)
            {
                base.SetParameterValue(deviceModule);
                deviceModule.ParameterTransferArmPosition = this.TransferArmPosition.ChangedTransferArmPosition();
                // The link position goes to a separate device-module property, so both positions
                // are set once this call returns.
                deviceModule.LinkParameterTransferArmPosition = this.LinkTransferArmPosition.ChangedTransferArmPosition();
            }

            public TransferArmPosition LinkTransferArmPosition { get; set; } = new TransferArmPosition();
        }

        /// <summary>
        /// Module whose spin settings, nozzle changer and two nozzle arms are handed to the device
        /// module as one new SpinerModule.
        /// </summary>
        public class COTAndDEVMoudle : ModuleBase
        {
            public int ArmCount { get; set; }
            public int ShakeArmNo { get; set; }
            public int UpperLimitSpinSpeed { get; set; }
            public int UpperLimitAcceleration { get; set; }
            public int SpinOutSpeed { get; set; }
            public double SpinOutTime { get; set; }
            public string DispenseConfig { get; set; }


            public override void SetParameterValue(DeviceModule deviceModule)
            {
                base.SetParameterValue(deviceModule);
                // Numbers become text in the current culture: SpinOutTime 2.5 becomes "2.5", and
                // ArmCount 2 becomes "2". The nested nozzle objects are converted by their own
                // Changed methods.
                SpinerModule spinerModule = new SpinerModule()
                {
                    ArmCount = this.ArmCount.ToString(),
                    ShakeArmNo = this.ShakeArmNo.ToString(),
                    UpperLimitSpinSpeed = this.UpperLimitSpinSpeed.ToString(),
                    UpperLimitAcceleration = this.UpperLimitAcceleration.ToString(),
                    SpinOutSpeed = this.SpinOutSpeed.ToString(),
                    NozzleChanger = this.NozzleChanger.ChangedNozzleChanger(),
                    NozzleArmInformat1 = this.NozzleArmInformat1.ChangedNozzleArmInformat(),
                    NozzleArmInformat2 = this.NozzleArmInformat2.ChangedNozzleArmInformat(),
                    SpinOutTime = this.SpinOutTime.ToString(),
                };
                deviceModule.ParameterTransferArmPosition = this.TransferArmPosition.ChangedTransferArmPosition();
                // Each call assigns a new SpinerModule, replacing whatever spinner object the
                // device module had.
                deviceModule.ModuleSpiner = spinerModule;
            }
            public NozzleChanger NozzleChanger { get; set; } = new NozzleChanger();
            public NozzleArmInformat NozzleArmInformat1 { get; set; } = new NozzleArmInformat();
            public NozzleArmInformat NozzleArmInformat2 { get; set; } = new NozzleArmInformat();
            public TransferArmPosition TransferArmPosition { get; set; } = new TransferArmPosition();
        }

        public class IFBMoudle : ModuleBase
        {
            public override void SetParameterValue(DeviceModule deviceModule)
            {
                base.SetParameterValue(deviceModule);
                deviceModule.ParameterTransferArmPosition = this.TransferArmPosition.ChangedTransferArmPosition();
            }
            public TransferArmPosition TransferArmPosition { get; set; } = new TransferArmPosition();
        }

        /// <summary>
        /// Nozzle changer settings, with the changer data kept as one raw text value until
        /// conversion.
        /// </summary>
        public class NozzleChanger : INode
        {
            public string IsNozzleChangerEnable { get; set; }
            public double MotorPulseRate { get; set; }
            public int MaxSpeed { get; set; }
            public int MoveSpeed { get; set; }
            public string Data { get; set; }

            /// <summary>
            /// Builds a new framework NozzleChanger. The enable flag is copied as text, the three
            /// numbers are stringified with default formatting, and Data is handed to
            /// SetNozzleChangerDataList after construction instead of being set as a field.
            /// </summary>
            public Framework.Common.Utilities.NozzleChanger ChangedNozzleChanger()
            {
                MIDEVO.Framework.Common.Utilities.NozzleChanger changedNozzleChanger = new MIDEVO.Framework.Common.Utilities.NozzleChanger()
                {
                    IsNozzleChangerEnable = IsNozzleChangerEnable,
                    MotorPulseRate = MotorPulseRate.ToString(),
                    MaxSpeed = MaxSpeed.ToString(),
                    MoveSpeed = MoveSpeed.ToString(),
                   
                };
                changedNozzleChanger.SetNozzleChangerDataList(this.Data);
                return changedNozzleChanger;
            }
        }

        /// <summary>
        /// Nozzle arm settings, with six numeric values and fifteen named positions held as raw
        /// text until conversion.
        /// </summary>
        public class NozzleArmInformat : INode
        {
            public string IsNozzleArmEnable { get; set; }

            public string ArmDriveFormat { get; set; }
            public string NozzleForm { get; set; }
            public double MotorPulsesRate { get; set; }
            public double StartPosition { get; set; } //F2
            public double EndPosition { get; set; } //F2
            public double StartCupPosition { get; set; } //F2
            public double EndCupPosition { get; set; } //F2
            public double MaintenaceSpeed { get; set; } //F2
            public string Home { get; set; }
            public string DmyDisp { get; set; }
            public string Standby { get; set; }
            public string Maintenace1 { get; set; }
            public string Maintenace2 { get; set; }
            public string Maintenace3 { get; set; }

            public string Begin { get; set; }
            public string Center { get; set; }
            public string Center2 { get; set; }
            public string End { get; set; }
            public string Dispense1 { get; set; }
            public string Dispense2 { get; set; }
            public string Dispense3 { get; set; }
            public string Dispense4 { get; set; }
            public string Dispense5 { get; set; }

            /// <summary>
            /// The five position and speed values are fixed to two decimals in the current culture
            /// with "f2": 5 becomes "5.00" and 3.14159 becomes "3.14". MotorPulsesRate uses default
            /// formatting. Each text position, null or empty ones included, is passed to the
            /// TransferArmRecipePositionData constructor.
            /// </summary>
            public Framework.Common.Utilities.NozzleArmInformat ChangedNozzleArmInformat()
            {
                MIDEVO.Framework.Common.Utilities.NozzleArmInformat changedNozzleArmInformat = new MIDEVO.Framework.Common.Utilities.NozzleArmInformat()
                {
                    IsNozzleArmEnable = this.IsNozzleArmEnable,
                    ArmDriveFormat = this.ArmDriveFormat,
                    NozzleForm = this.NozzleForm,
                    MotorPulsesRate = this.MotorPulsesRate.ToString(),
                    StartPosition = this.StartPosition.ToString("f2"),
                    EndPosition = this.EndPosition.ToString("f2"),
                    StartCupPosition = this.StartCupPosition.ToString("f2"),
                    EndCupPosition = this.EndCupPosition.ToString("f2"),
                    MaintenaceSpeed = this.MaintenaceSpeed.ToString("f2"),
                    Home = new TransferArmRecipePositionData(Home),
                    DmyDisp = new TransferArmRecipePositionData(DmyDisp),
                    Standby = new TransferArmRecipePositionData(Standby),
                    Maintenace1 = new TransferArmRecipePositionData(Maintenace1),
                    Maintenace2 = new TransferArmRecipePositionData(Maintenace2),
                    Maintenace3 = new TransferArmRecipePositionData(Maintenace3),
                    Begin = new TransferArmRecipePositionData(Begin),
                    Center = new TransferArmRecipePositionData(Center),
                    Center2 = new TransferArmRecipePositionData(Center2),
                    End = new TransferArmRecipePositionData(End),
                    Dispense1 = new TransferArmRecipePositionData(Dispense1),
                    Dispense2 = new TransferArmRecipePositionData(Dispense2),
                    Dispense3 = new TransferArmRecipePositionData(Dispense3),
                    Dispense4 = new TransferArmRecipePositionData(Dispense4),
                    Dispense5 = new TransferArmRecipePositionData(Dispense5),
                };
                return changedNozzleArmInformat;
            }
        }

        /// <summary>
        /// Transfer settings split into a Z-axis block and three pincette blocks, which the
        /// conversion below flattens.
        /// </summary>
        public class TransferArmPosition : INode
        {
            /// <summary>
            /// The Z-axis values become top-level fields of the framework object. The three
            /// pincettes go into a dictionary keyed "pincette1" to "pincette3", each converted to a
            /// new framework Pincette.
            /// </summary>
            public MIDEVO.Framework.Common.Utilities.TransferArmPosition ChangedTransferArmPosition()
            {
                return new MIDEVO.Framework.Common.Utilities.TransferArmPosition()
                {
                    EndOffset = this.Zaxis.EndOffset,
                    SlowSpeedRate = this.Zaxis.SlowSpeedRate,
                    StartOffset = this.Zaxis.StartOffset,
                    TransferMode = this.Zaxis.TransferMode,
                    PincetteList = new Dictionary<string, MIDEVO.Framework.Common.Utilities.Pincette>()
                    {
                       { "pincette1",this.pincette1.ChangedPincette() },
                        { "pincette2",this.pincette2.ChangedPincette() },
                        { "pincette3",this.pincette3.ChangedPincette() },
                    },
                };
            }
            public Zaxis Zaxis { get; set; } = new Zaxis();
            /// <summary>
            /// Lower-case names appear unchanged in SetKeys keys, as in
            /// "...TransferArmPosition.pincette1.XaxisSend".
            /// </summary>
            public Pincette pincette1 { get; set; } = new Pincette();
            public Pincette pincette2 { get; set; } = new Pincette();
            public Pincette pincette3 { get; set; } = new Pincette();


        }

        /// <summary>
        /// Z-axis transfer options. Under SetKeys its four fields become keys ending in
        /// "TransferArmPosition.Zaxis." followed by the field name.
        /// </summary>
        public class Zaxis : INode
        {
            public string TransferMode { get; set; }
            public double StartOffset { get; set; }
            public double EndOffset { get; set; }
            public int SlowSpeedRate { get; set; }

        }

        /// <summary>
        /// Receive and send values for the X, Y, Z and R axes, plus stroke and percentage values
        /// for Z. All of them are copied field for field by ChangedPincette.
        /// </summary>
        public class Pincette : INode
        {

            public double XaxisReceive { get; set; }
            public double XaxisSend { get; set; }
            public double YaxisReceive { get; set; }
            public double YaxisSend { get; set; }
            public double ZaxisReceive { get; set; }
            public double ZaxisSend { get; set; }
            public double RaxisReceive { get; set; }
            public double RaxisSend { get; set; }
            public double StrokeZaxisReceive { get; set; }
            public double StrokeZaxisSend { get; set; }
            public int ZaxisReceivePer { get; set; }
            public int ZaxisSendPer { get; set; }

            public MIDEVO.Framework.Common.Utilities.Pincette ChangedPincette()
            {
                return new MIDEVO.Framework.Common.Utilities.Pincette()
                {
                    XaxisReceive = this.XaxisReceive,
                    XaxisSend = this.XaxisSend,
                    YaxisReceive = this.YaxisReceive,
                    YaxisSend = this.YaxisSend,
                    ZaxisReceive = this.ZaxisReceive,
                    ZaxisSend = this.ZaxisSend,
                    RaxisReceive = this.RaxisReceive,
                    RaxisSend = this.RaxisSend,
                    StrokeZaxisReceive = this.StrokeZaxisReceive,
                    StrokeZaxisSend = this.StrokeZaxisSend,
                    ZaxisReceivePer = this.ZaxisReceivePer,
                    ZaxisSendPer = this.ZaxisSendPer
                };
            }
        }




        /// <summary>
        /// Fields shared by all module layouts. Each SetParameterValue override in these classes
        /// leads back to this method before copying its own fields.
        /// </summary>
        public class ModuleBase : INode
        {
            public string Name { get; set; }
            public string SYNEXC { get; set; }
            public int MaterialCount { get; set; }
            public int StartSlot { get; set; }
            public string AGVConnect { get; set; }


            /// <summary>
            /// Writes the shared fields straight into the device module. SYNEXC and AGVConnect go
            /// into CurrentValue of objects the device module already holds.
            /// </summary>
            public virtual void SetParameterValue(DeviceModule deviceModule)
            {
                deviceModule.Name = Name;
                deviceModule.SYNEXC.CurrentValue = SYNEXC;
                // Only the part of the device module ID before the first '-' is compared. "2-05"
                // forces MaterialCount to 1 regardless of the node value, while "3-01" takes
                // MaterialCount from the node. An ID without '-' is compared whole, so "2" also
                // forces 1.
                if (deviceModule.ID.Split('-')[0] == "2")
                {
                    deviceModule.MaterialCount = 1;
                }
                else
                {
                    deviceModule.MaterialCount = MaterialCount;
                }
                deviceModule.StartSlot = StartSlot;
                deviceModule.AGVConnect.CurrentValue = AGVConnect;
            }
        }

        /// <summary>
        /// Per-axis speed and pass settings. Every property is an int or string, so SetKeys
        /// registers each one as a key.
        /// </summary>
        public class ArmAxis : INode
        {
            public int SpeedInitial { get; set; }
            public int SpeedMovementbetweenmod { get; set; }
            public int SpeedReceive { get; set; }
            public int SpeedSend { get; set; }
            public int SpeedMapping { get; set; }
            public int SpeedMaintenance { get; set; }
            public int SpeedInching { get; set; }
            public string MultiMovementbetweenmod { get; set; }
            public int PassMovementbetweenmod { get; set; }
            public int PassReceive { get; set; }
            public int PassSpeedSend { get; set; }
            public int PassSpeedMapping { get; set; }

            /// <summary>
            /// Returns a new framework ArmAxis with every value copied unchanged. ArmModule calls
            /// this once per axis.
            /// </summary>
            public MIDEVO.Framework.Common.Utilities.ArmAxis ChangedArmAxis()
            {
                return new MIDEVO.Framework.Common.Utilities.ArmAxis()
                {
                    SpeedInitial = this.SpeedInitial,
                    SpeedMovementbetweenmod = this.SpeedMovementbetweenmod,
                    SpeedReceive = this.SpeedReceive,
                    SpeedSend = this.SpeedSend,
                    SpeedMapping = this.SpeedMapping,
                    SpeedMaintenance = this.SpeedMaintenance,
                    SpeedInching = this.SpeedInching,
                    MultiMovementbetweenmod = this.MultiMovementbetweenmod,
                    PassMovementbetweenmod = this.PassMovementbetweenmod,
                    PassReceive = this.PassReceive,
                    PassSpeedSend = this.PassSpeedSend,
                    PassSpeedMapping = this.PassSpeedMapping
                };
            }
        }
        /// <summary>
        /// Flat set of double timing and motion values for four motors, plus InitAllTimeout, which
        /// has no motor prefix. With no nested node types, SetKeys turns each property directly
        /// into a key under the given prefix, and Update converts text to double for all of them.
        /// </summary>
        public class TransferConfigValue : INode
        {
            #region MotorPushBarIn叠膜机放料推杆电机(1)
            /// <summary>
            /// 初始化超时时间
            /// </summary>
            public double InitAllTimeout { get; set; }
            /// <summary>
            /// 电机运动加速时间
            /// </summary>
            public double MotorPushBarInAcceleration { get; set; }
            /// <summary>
            /// 电机运动减速时间
            /// </summary>
            public double MotorPushBarInDeceleration { get; set; }
            /// <summary>
            /// 电机运动启动频率
            /// </summary>
            public double MotorPushBarInStartFrequency { get; set; }
            /// <summary>
            /// 电机伺服运动缺省速度
            /// </summary>
            public double MotorPushBarInDefaultServoSpeed { get; set; }
            /// <summary>
            /// 电机手动运动缺省速度
            /// </summary>
            public double MotorPushBarInDefaultManualSpeed { get; set; }
            /// <summary>
            /// 伺服使能超时时间
            /// </summary>
            public double MotorPushBarInServoOnTimeout { get; set; }
            /// <summary>
            /// 电机运动超时时间
            /// </summary>
            public double MotorPushBarInMoveTimeout { get; set; }
            /// <summary>
            /// 电机停止超时时间
            /// </summary>
            public double MotorPushBarInStopTimeout { get; set; }
            /// <summary>
            /// 电机报警复位超时时间
            /// </summary>
            public double MotorPushBarInResetAlarmTimeout { get; set; }
            /// <summary>
            /// 电机回零超时时间
            /// </summary>
            public double MotorPushBarInHomeTimeout { get; set; }

            #endregion

            #region MotorLoadStationIn叠膜机升降台电机(1)

            /// <summary>
            /// 电机运动加速时间
            /// </summary>
            public double MotorLoadStationInAcceleration { get; set; }
            /// <summary>
            /// 电机运动减速时间
            /// </summary>
            public double MotorLoadStationInDeceleration { get; set; }
            /// <summary>
            /// 电机运动启动频率
            /// </summary>
            public double MotorLoadStationInStartFrequency { get; set; }
            /// <summary>
            /// 电机伺服运动缺省速度
            /// </summary>
            public double MotorLoadStationInDefaultServoSpeed { get; set; }
            /// <summary>
            /// 电机手动运动缺省速度
            /// </summary>
            public double MotorLoadStationInDefaultManualSpeed { get; set; }
            /// <summary>
            /// 伺服使能超时时间
            /// </summary>
            public double MotorLoadStationInServoOnTimeout { get; set; }
            /// <summary>
            /// 电机运动超时时间
            /// </summary>
            public double MotorLoadStationInMoveTimeout { get; set; }
            /// <summary>
            /// 电机停止超时时间
            /// </summary>
            public double MotorLoadStationInStopTimeout { get; set; }
            /// <summary>
            /// 电机报警复位超时时间
            /// </summary>
            public double MotorLoadStationInResetAlarmTimeout { get; set; }
            /// <summary>
            /// 电机回零超时时间
            /// </summary>
            public double MotorLoadStationInHomeTimeout { get; set; }

            #endregion

            #region MotorPushBarChamber送料推杆电机(1)


            /// <summary>
            /// 电机运动加速时间
            /// </summary>
            public double MotorPushBarChamberAcceleration { get; set; }
            /// <summary>
            /// 电机运动减速时间
            /// </summary>
            public double MotorPushBarChamberDeceleration { get; set; }
            /// <summary>
            /// 电机运动启动频率
            /// </summary>
            public double MotorPushBarChamberStartFrequency { get; set; }
            /// <summary>
            /// 电机伺服运动缺省速度
            /// </summary>
            public double MotorPushBarChamberDefaultServoSpeed { get; set; }
            /// <summary>
            /// 电机手动运动缺省速度
            /// </summary>
            public double MotorPushBarChamberDefaultManualSpeed { get; set; }
            /// <summary>
            /// 伺服使能超时时间
            /// </summary>
            public double MotorPushBarChamberServoOnTimeout { get; set; }
            /// <summary>
            /// 电机运动超时时间
            /// </summary>
            public double MotorPushBarChamberMoveTimeout { get; set; }
            /// <summary>
            /// 电机停止超时时间
            /// </summary>
            public double MotorPushBarChamberStopTimeout { get; set; }
            /// <summary>
            /// 电机报警复位超时时间
            /// </summary>
            public double MotorPushBarChamberResetAlarmTimeout { get; set; }
            /// <summary>
            /// 电机回零超时时间
            /// </summary>
            public double MotorPushBarChamberHomeTimeout { get; set; }

            #endregion

            #region MotorLoadStationOut叠膜机下料升降台电机(1)


            /// <summary>
            /// 电机运动加速时间
            /// </summary>
            public double MotorLoadStationOutAcceleration { get; set; }
            /// <summary>
            /// 电机运动减速时间
            /// </summary>
            public double MotorLoadStationOutDeceleration { get; set; }
            /// <summary>
            /// 电机运动启动频率
            /// </summary>
            public double MotorLoadStationOutStartFrequency { get; set; }
            /// <summary>
            /// 电机伺服运动缺省速度
            /// </summary>
            public double MotorLoadStationOutDefaultServoSpeed { get; set; }
            /// <summary>
            /// 电机手动运动缺省速度
            /// </summary>
            public double MotorLoadStationOutDefaultManualSpeed { get; set; }
            /// <summary>
            /// 伺服使能超时时间
            /// </summary>
            public double MotorLoadStationOutServoOnTimeout { get; set; }
            /// <summary>
            /// 电机运动超时时间
            /// </summary>
            public double MotorLoadStationOutMoveTimeout { get; set; }
            /// <summary>
            /// 电机停止超时时间
            /// </summary>
            public double MotorLoadStationOutStopTimeout { get; set; }
            /// <summary>
            /// 电机报警复位超时时间
            /// </summary>
            public double MotorLoadStationOutResetAlarmTimeout { get; set; }
            /// <summary>
            /// 电机回零超时时间
            /// </summary>
            public double MotorLoadStationOutHomeTimeout { get; set; }


            #endregion
        }
    }
}
