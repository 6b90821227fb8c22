/*
 * Turns a two-block machine setup tree into flat dotted keys, and copies its values into a runtime
 * parameter object. SetKeys walks the public properties of SCValue2Block by reflection. It
 * recurses through nested config objects and records each leaf property, with the instance that
 * owns it, under a key built from the property path. SetParameterValue pushes each module,
 * home-position and wafer-check config of both blocks into the matching slot of a Parameter. It
 * also rebuilds the shared dispense configuration list held by ParameterManager.Instance for spin
 * and ADH modules in the second block.
 */
using MIDEVO.Framework.Common.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace MIDEVO.Framework.Common.Utilities
{
    /// <summary>
    /// Holds the setup tree under System_SetUp; the key map that SetKeys fills is not declared
    /// here, so it comes from SCValue.
    /// </summary>
    public class SCValue2Block : SCValue
    {
        public Block2Config System_SetUp { get; set; }
        public SCValue2Block()
        {
            // Creates the root, so SetKeys and SetParameterValue find both blocks already built,
            // because Block2Config creates Block1 and Block2 itself.
            System_SetUp = new Block2Config();
        }
        public override void SetKeys()
        {
            // Emptying the map first means a repeated call rebuilds it from scratch instead of
            // keeping entries from an earlier tree.
            _fieldMap.Clear();
            // Starting from the class itself with an empty prefix makes every key begin with the
            // root property path, for example System.SetUp.
            SetKeys(typeof(SCValue2Block), "", this);
        }
        /// <summary>
        /// Recursive walk: prefix builds up the path joined by underscores, and objParent is the
        /// instance that owns the properties of type, so each leaf can later be read or written on
        /// the right object.
        /// </summary>
        public void SetKeys(Type type, string prefix, object objParent)
        {
            Dictionary<string, object> childs = new Dictionary<string, object>();
            PropertyInfo[] list = type.GetProperties();
            foreach (var prop in list)
            {
                Type subType = prop.PropertyType;
                object value = null;
                // When the parent is null, value stays null and the recursion continues on the
                // declared type alone, so keys are still created but are paired with a null owner.
                if (objParent != null) value = prop.GetValue(objParent);
                // Only double, string, bool and int count as leaves; a property of any other type
                // is treated as a child node and walked.
                if (subType != typeof(double) && subType != typeof(string) && subType != typeof(bool) && subType != typeof(int))
                {
                    // Loại bỏ phần module ra khỏi tên của nhánh con
                    string blockName = prop.Name;
                    // Needs a name longer than six characters, so a property named exactly Module
                    // keeps its name; Replace removes every occurrence, so Module12 becomes 12.
                    if (blockName.Length > 6 && blockName.Substring(0, 6) == "Module")
                    {
                        blockName = blockName.Replace("Module", "");
                    }
                    // Example: System_SetUp gives the prefix System_SetUp_, its Block1 gives
                    // System_SetUp_Block1_, and a Module0 below that gives System_SetUp_Block1_0_.
                    SetKeys(subType, prefix + $"{blockName}_", value);
                }
                else
                {
                    // Every underscore, including those inside property names, becomes a dot, so a
                    // leaf X under that prefix is stored as System.SetUp.Block1.0.X.
                    string keyName = (prefix + prop.Name).Replace("_", ".");
                    // If two paths produce the same key, the later property replaces the earlier
                    // entry instead of adding a second one.
                    if (_fieldMap.Keys.Contains(keyName))
                    {
                        _fieldMap[keyName] = Tuple.Create(objParent, prop);
                    }

                    else _fieldMap.Add(keyName, Tuple.Create(objParent, prop));
                }
            }
        }
        /// <summary>
        /// Assumes parameter.Blocks holds at least two blocks, with six module slots in the first
        /// and thirty in the second, whenever the matching config block is set.
        /// </summary>
        public override void SetParameterValue(Parameter parameter)
        {
            if (System_SetUp.Block1 != null)
            {
                // Module indexes map one to one: ModuleN goes to Modules[N] of the same block.
                System_SetUp.Block1.Module0.SetParameterValue(parameter.Blocks[0].Modules[0]);
                System_SetUp.Block1.Module1.SetParameterValue(parameter.Blocks[0].Modules[1]);
                System_SetUp.Block1.Module2.SetParameterValue(parameter.Blocks[0].Modules[2]);
                System_SetUp.Block1.Module3.SetParameterValue(parameter.Blocks[0].Modules[3]);
                System_SetUp.Block1.Module4.SetParameterValue(parameter.Blocks[0].Modules[4]);
                System_SetUp.Block1.Module5.SetParameterValue(parameter.Blocks[0].Modules[5]);
                // The arm access list for the whole block is derived only from the TransferArm
                // setting of Module0.
                parameter.Blocks[0].TransferArmAccessModules = ParameterManager.GetArmAccessModule(System_SetUp.Block1.Module0.TransferArm);

                System_SetUp.Block1.AccessHomePosition.SetParameterValue(parameter.Blocks[0].AccessHomePosition);
                System_SetUp.Block1.WaferCheckPosition.SetParameterValue(parameter.Blocks[0].WaferCheckPosition);
            }

            if (System_SetUp.Block2 != null)
            {
                System_SetUp.Block2.Module0.SetParameterValue(parameter.Blocks[1].Modules[0]);
                System_SetUp.Block2.Module1.SetParameterValue(parameter.Blocks[1].Modules[1]);
                System_SetUp.Block2.Module2.SetParameterValue(parameter.Blocks[1].Modules[2]);
                System_SetUp.Block2.Module3.SetParameterValue(parameter.Blocks[1].Modules[3]);
                System_SetUp.Block2.Module4.SetParameterValue(parameter.Blocks[1].Modules[4]);
                System_SetUp.Block2.Module5.SetParameterValue(parameter.Blocks[1].Modules[5]);
                System_SetUp.Block2.Module6.SetParameterValue(parameter.Blocks[1].Modules[6]);
                System_SetUp.Block2.Module7.SetParameterValue(parameter.Blocks[1].Modules[7]);
                System_SetUp.Block2.Module8.SetParameterValue(parameter.Blocks[1].Modules[8]);
                System_SetUp.Block2.Module9.SetParameterValue(parameter.Blocks[1].Modules[9]);
                System_SetUp.Block2.Module10.SetParameterValue(parameter.Blocks[1].Modules[10]);
                System_SetUp.Block2.Module11.SetParameterValue(parameter.Blocks[1].Modules[11]);
                System_SetUp.Block2.Module12.SetParameterValue(parameter.Blocks[1].Modules[12]);
                System_SetUp.Block2.Module13.SetParameterValue(parameter.Blocks[1].Modules[13]);
                System_SetUp.Block2.Module14.SetParameterValue(parameter.Blocks[1].Modules[14]);
                System_SetUp.Block2.Module15.SetParameterValue(parameter.Blocks[1].Modules[15]);
                System_SetUp.Block2.Module16.SetParameterValue(parameter.Blocks[1].Modules[16]);
                System_SetUp.Block2.Module17.SetParameterValue(parameter.Blocks[1].Modules[17]);
                System_SetUp.Block2.Module18.SetParameterValue(parameter.Blocks[1].Modules[18]);
                System_SetUp.Block2.Module19.SetParameterValue(parameter.Blocks[1].Modules[19]);
                System_SetUp.Block2.Module20.SetParameterValue(parameter.Blocks[1].Modules[20]);
                System_SetUp.Block2.Module21.SetParameterValue(parameter.Blocks[1].Modules[21]);
                System_SetUp.Block2.Module22.SetParameterValue(parameter.Blocks[1].Modules[22]);
                System_SetUp.Block2.Module23.SetParameterValue(parameter.Blocks[1].Modules[23]);
                System_SetUp.Block2.Module24.SetParameterValue(parameter.Blocks[1].Modules[24]);
                System_SetUp.Block2.Module25.SetParameterValue(parameter.Blocks[1].Modules[25]);
                System_SetUp.Block2.Module26.SetParameterValue(parameter.Blocks[1].Modules[26]);
                System_SetUp.Block2.Module27.SetParameterValue(parameter.Blocks[1].Modules[27]);
                System_SetUp.Block2.Module28.SetParameterValue(parameter.Blocks[1].Modules[28]);
                System_SetUp.Block2.Module29.SetParameterValue(parameter.Blocks[1].Modules[29]);
                parameter.Blocks[1].TransferArmAccessModules = ParameterManager.GetArmAccessModule(System_SetUp.Block2.Module0.TransferArm);

                System_SetUp.Block2.AccessHomePosition.SetParameterValue(parameter.Blocks[1].AccessHomePosition);
                System_SetUp.Block2.WaferCheckPosition.SetParameterValue(parameter.Blocks[1].WaferCheckPosition);

                // The list is cleared only here, so when Block2 is null, entries from an earlier
                // call stay in place.
                ParameterManager.Instance.ModuleDispenseConfigList.Clear();
                // Modules 1 to 4 are added only when their names pass the spin check; each entry
                // is keyed by the runtime module ID, not by the config name.
                if (ParameterManager.IsSpinModule(System_SetUp.Block2.Module1.Name))
                {
                    ParameterManager.Instance.ModuleDispenseConfigList.Add(parameter.Blocks[1].Modules[1].ID, GetDispenseConfigs(System_SetUp.Block2.Module1.DispenseConfig, System_SetUp.Block2.Module1.Name));
                }

                if (ParameterManager.IsSpinModule(System_SetUp.Block2.Module2.Name))
                {
                    ParameterManager.Instance.ModuleDispenseConfigList.Add(parameter.Blocks[1].Modules[2].ID, GetDispenseConfigs(System_SetUp.Block2.Module2.DispenseConfig, System_SetUp.Block2.Module2.Name));
                }

                if (ParameterManager.IsSpinModule(System_SetUp.Block2.Module3.Name))
                {
                    ParameterManager.Instance.ModuleDispenseConfigList.Add(parameter.Blocks[1].Modules[3].ID, GetDispenseConfigs(System_SetUp.Block2.Module3.DispenseConfig, System_SetUp.Block2.Module3.Name));
                }

                if (ParameterManager.IsSpinModule(System_SetUp.Block2.Module4.Name))
                {
                    ParameterManager.Instance.ModuleDispenseConfigList.Add(parameter.Blocks[1].Modules[4].ID, GetDispenseConfigs(System_SetUp.Block2.Module4.DispenseConfig, System_SetUp.Block2.Module4.Name));
                }

                // Modules 5, 15 and 17 get entries only when they pass the ADH check instead.
                if (ParameterManager.IsADHModule(System_SetUp.Block2.Module5.Name))
                {
                    ParameterManager.Instance.ModuleDispenseConfigList.Add(parameter.Blocks[1].Modules[5].ID, GetDispenseConfigs(System_SetUp.Block2.Module5.DispenseConfig, System_SetUp.Block2.Module5.Name));
                }

                if (ParameterManager.IsADHModule(System_SetUp.Block2.Module15.Name))
                {
                    ParameterManager.Instance.ModuleDispenseConfigList.Add(parameter.Blocks[1].Modules[15].ID, GetDispenseConfigs(System_SetUp.Block2.Module15.DispenseConfig, System_SetUp.Block2.Module15.Name));
                }

                if (ParameterManager.IsADHModule(System_SetUp.Block2.Module17.Name))
                {
                    ParameterManager.Instance.ModuleDispenseConfigList.Add(parameter.Blocks[1].Modules[17].ID, GetDispenseConfigs(System_SetUp.Block2.Module17.DispenseConfig, System_SetUp.Block2.Module17.Name));
                }
            }
        }

        /// <summary>
        /// Root of the setup tree; the property names here form the key segments that follow
        /// System.SetUp in SetKeys.
        /// </summary>
        public class Block2Config : INode
        {
            /// <summary>
            /// Both blocks start non-null, so the null checks in SetParameterValue only skip a
            /// block that was later set to null.
            /// </summary>
            public SCValue.CSB Block1 { get; set; } = new SCValue.CSB();
            public SCValue.PRB1 Block2 { get; set; } = new SCValue.PRB1();

        }
    }
}
