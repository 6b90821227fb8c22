/*
 * Holds a three-block setup tree under System_SetUp, made of a CSB, a PRB1 and an IFB, and uses it
 * in two ways. SetKeys walks the tree by reflection and fills the inherited _fieldMap. Each key
 * there is a dotted path, and each entry holds the owning object and the PropertyInfo of one
 * double, string, bool or int property. SetParameterValue copies each block's modules and
 * positions into the matching Parameter block and sets that block's transfer-arm access modules.
 * It also rebuilds ParameterManager.Instance.ModuleDispenseConfigList from the spin and ADH
 * modules of the second block.
 */
using MIDEVO.Framework.Common.SchedulerCore;
using System;
using System.Linq;
using System.Reflection;

namespace MIDEVO.Framework.Common.Utilities
{
    public class SCValue3Block : SCValue
    {
        /// <summary>
        /// Root of the reflected tree. Underscores later become dots, so this name puts
        /// System.SetUp at the start of every key.
        /// </summary>
        public Block3Config System_SetUp { get; set; }

        /// <summary>
        /// The property initializers of Block3Config create all three blocks, so a new instance
        /// starts with no null block.
        /// </summary>
        public SCValue3Block()
        {
            System_SetUp = new Block3Config();
        }
        
        /// <summary>
        /// Rebuilds the map from scratch, so keys from an earlier walk do not linger. The walk
        /// starts from the fixed type SCValue3Block with this as owner, so public properties
        /// inherited from SCValue are visited too.
        /// </summary>
        public override void SetKeys()
            {
                _fieldMap.Clear();
                SetKeys(typeof(SCValue3Block), "", this);
            }


            /// <summary>
            /// Depth-first walk. prefix is the underscore-joined path so far and objParent is the
            /// instance read at this level. A null objParent does not stop the descent: the walk
            /// goes on by type, and entries below it get a null owner.
            /// </summary>
            public void SetKeys(Type type, string prefix, Object objParent)
            {
                PropertyInfo[] pinfo = type.GetProperties();
                foreach (System.Reflection.PropertyInfo pi in pinfo)
                {
                    Type ptype = pi.PropertyType;

                    Object node = null;
                    if (objParent != null)
                        node = pi.GetValue(objParent);

                    // Only these four exact types end a path. Any other type, including long,
                    // float, an enum or a nullable type, is walked as a node through its own
                    // public properties.
                    if (ptype != typeof(double) && ptype != typeof(string) && ptype != typeof(bool) && ptype != typeof(int))
                    {
                        // Module0 --> 0 고정하여 객체 구하기
                        string name = pi.Name;
                        // Module nodes add only their number, so Module12 becomes the segment 12.
                        // The length test leaves a property named just Module unchanged rather
                        // than turning it into an empty segment.
                        if (name.Length > 6 && name.Substring(0, 6) == "Module")
                        {
                            name = name.Replace("Module", "");
                        }

                        SetKeys(ptype, prefix + name + "_", node);

                    }
                    else
                    {
                        // Every underscore becomes a dot, including any inside a property name.
                        // For example, a leaf P under System_SetUp.Block2.Module15 has the prefix
                        // System_SetUp_Block2_15_, which gives the key System.SetUp.Block2.15.P.
                        string key = (prefix + pi.Name).Replace("_", ".");

                        // A repeated key replaces the earlier owner and property pair instead of
                        // failing. So when two paths flatten to the same dotted key, the property
                        // walked last wins.
                        if (_fieldMap.Keys.Contains(key))
                        {
                            _fieldMap[key] = Tuple.Create(objParent, pi);
                        }
                        else
                        {
                            _fieldMap.Add(key, Tuple.Create(objParent, pi));
                        }
                    }
                }
            }
        /// <summary>
        /// A null block is skipped. A present block indexes parameter.Blocks and Modules directly,
        /// so parameter must already hold three blocks with at least 6, 30 and 6 modules.
        /// </summary>
        public override void SetParameterValue(Parameter parameter ) 
        {
           if(System_SetUp.Block1 != null)
            {
                System_SetUp.Block1.Module0.SetParameterValue(parameter.Blocks[0].Modules[0]);
                System_SetUp.Block1.Module1.SetParameterValue(parameter.Blocks[0].Modules[1]);
                System_SetUp.Block1.Module2.SetParameterValue(parameter.Blocks[0].Modules[2]);
                System_SetUp.Block1.Module3.SetParameterValue(parameter.Blocks[0].Modules[3]);
                System_SetUp.Block1.Module4.SetParameterValue(parameter.Blocks[0].Modules[4]);
                System_SetUp.Block1.Module5.SetParameterValue(parameter.Blocks[0].Modules[5]);

                // Only Module0's TransferArm sets the access modules for the whole block.
                parameter.Blocks[0].TransferArmAccessModules = ParameterManager.GetArmAccessModule(System_SetUp.Block1.Module0.TransferArm);
                System_SetUp.Block1.AccessHomePosition.SetParameterValue(parameter.Blocks[0].AccessHomePosition);
                System_SetUp.Block1.WaferCheckPosition.SetParameterValue(parameter.Blocks[0].WaferCheckPosition);
            }

            if(System_SetUp.Block2 != null)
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

                // The shared list is cleared only inside this branch. When Block2 is null, the
                // list keeps whatever an earlier call left in it.
                ParameterManager.Instance.ModuleDispenseConfigList.Clear();
                // Modules 1 to 4 are registered when their Name passes the spin check, and modules
                // 5, 15 and 17 when it passes the ADH check. The key is the ID of the parameter
                // module at the same index. The value is what GetDispenseConfigs builds from that
                // module's DispenseConfig and Name.
                if (ParameterManager.IsSpinModule(System_SetUp.Block2.Module1.Name))
                    ParameterManager.Instance.ModuleDispenseConfigList.Add(parameter.Blocks[1].Modules[1].ID, GetDispenseConfigs(System_SetUp.Block2.Module1.DispenseConfig, System_SetUp.Block2.Module1.Name));
                if (ParameterManager.IsSpinModule(System_SetUp.Block2.Module2.Name))
                    ParameterManager.Instance.ModuleDispenseConfigList.Add(parameter.Blocks[1].Modules[2].ID, GetDispenseConfigs(System_SetUp.Block2.Module2.DispenseConfig, System_SetUp.Block2.Module2.Name));
                    if (ParameterManager.IsSpinModule(System_SetUp.Block2.Module3.Name))
                    ParameterManager.Instance.ModuleDispenseConfigList.Add(parameter.Blocks[1].Modules[3].ID, GetDispenseConfigs(System_SetUp.Block2.Module3.DispenseConfig, System_SetUp.Block2.Module3.Name));
                if (ParameterManager.IsSpinModule(System_SetUp.Block2.Module4.Name))
                    ParameterManager.Instance.ModuleDispenseConfigList.Add(parameter.Blocks[1].Modules[4].ID, GetDispenseConfigs(System_SetUp.Block2.Module4.DispenseConfig, System_SetUp.Block2.Module4.Name));

                if (ParameterManager.IsADHModule(System_SetUp.Block2.Module5.Name))
                    ParameterManager.Instance.ModuleDispenseConfigList.Add(parameter.Blocks[1].Modules[5].ID, GetDispenseConfigs(System_SetUp.Block2.Module5.DispenseConfig, System_SetUp.Block2.Module5.Name));
                if (ParameterManager.IsADHModule(System_SetUp.Block2.Module15.Name))
                    ParameterManager.Instance.ModuleDispenseConfigList.Add(parameter.Blocks[1].Modules[15].ID, GetDispenseConfigs(System_SetUp.Block2.Module15.DispenseConfig, System_SetUp.Block2.Module15.Name));
                if (ParameterManager.IsADHModule(System_SetUp.Block2.Module17.Name))
                    ParameterManager.Instance.ModuleDispenseConfigList.Add(parameter.Blocks[1].Modules[17].ID, GetDispenseConfigs(System_SetUp.Block2.Module17.DispenseConfig, System_SetUp.Block2.Module17.Name));
            }
            // The third block is the property Block4 but fills parameter.Blocks[2]. Its key path
            // reads Block4 while its parameter index is 2.
            if(System_SetUp.Block4 != null)
            {
                System_SetUp.Block4.Module0.SetParameterValue(parameter.Blocks[2].Modules[0]);
                System_SetUp.Block4.Module1.SetParameterValue(parameter.Blocks[2].Modules[1]);
                System_SetUp.Block4.Module2.SetParameterValue(parameter.Blocks[2].Modules[2]);
                System_SetUp.Block4.Module3.SetParameterValue(parameter.Blocks[2].Modules[3]);
                System_SetUp.Block4.Module4.SetParameterValue(parameter.Blocks[2].Modules[4]);
                System_SetUp.Block4.Module5.SetParameterValue(parameter.Blocks[2].Modules[5]);

                parameter.Blocks[2].TransferArmAccessModules = ParameterManager.GetArmAccessModule(System_SetUp.Block4.Module0.TransferArm);
                System_SetUp.Block4.AccessHomePosition.SetParameterValue(parameter.Blocks[2].AccessHomePosition);
                System_SetUp.Block4.WaferCheckPosition.SetParameterValue(parameter.Blocks[2].WaferCheckPosition);
            }
        }
        /// <summary>
        /// The reflection walk reaches this class through System_SetUp. Its property names Block1,
        /// Block2 and Block4 become the block segment of every key.
        /// </summary>
        public class Block3Config : INode
        {
            public CSB Block1 { get; set; } = new CSB();
            public PRB1 Block2 { get; set; } = new PRB1();
            public IFB Block4 { get; set; } = new IFB();
        }
    }
}
