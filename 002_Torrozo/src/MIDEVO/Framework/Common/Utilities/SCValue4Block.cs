/*
 * Holds a four-block setup tree under System_SetUp, made of a CSB, a PRB1, a PRB2 and an IFB, and
 * maps it in two ways. SetKeys flattens the tree by reflection into the inherited _fieldMap. It
 * keys each double, string, bool or int property by its dotted path and stores the owning object
 * with its PropertyInfo. SetParameterValue goes through the blocks in order, gives each module the
 * entry at the same index in parameter.Blocks[i].Modules, and sets each block's transfer-arm
 * access modules. It also fills the ModuleDispenseConfigList shared on ParameterManager.Instance
 * from the spin and ADH modules of the two PRB blocks.
 */
using MIDEVO.Framework.Common.SchedulerCore;
using System;
using System.Linq;
using System.Reflection;

namespace MIDEVO.Framework.Common.Utilities
{
    public class SCValue4Block : SCValue
    {
        /// <summary>
        /// Root of the reflected tree. Underscores become dots, so this name adds the System.SetUp
        /// prefix to every key.
        /// </summary>
        public Block4Config System_SetUp { get; set; }

        /// <summary>
        /// The property initializers of Block4Config create all four blocks, so on a fresh instance
        /// every branch of SetParameterValue runs.
        /// </summary>
        public SCValue4Block()
        {
            System_SetUp = new Block4Config();
        }

        /// <summary>
        /// Clears the map before walking, so keys from an earlier walk cannot remain. The walk
        /// starts from the fixed type SCValue4Block with this as owner, so it also visits public
        /// properties inherited from SCValue.
        /// </summary>
        public override void SetKeys()
        {
            _fieldMap.Clear();
            SetKeys(typeof(SCValue4Block), "", this);
        }


        /// <summary>
        /// Recursive step. type chooses which properties to visit, prefix is the underscore-joined
        /// path so far, and objParent is the instance read at this level. A null objParent does not
        /// stop the descent: the walk continues by type and stores a null owner in every entry
        /// below that point.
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

                // Exact-type test: only double, string, bool and int end a path. Every other type,
                // including other value types such as long, float or an enum, is treated as a node
                // and walked through its public properties.
                if (ptype != typeof(double) && ptype != typeof(string) && ptype != typeof(bool) && ptype != typeof(int))
                {
                    // Module0 --> 0 고정하여 객체 구하기
                    string name = pi.Name;
                    // Module nodes add only their number, so Module7 becomes the segment 7. The
                    // length check keeps a property named just Module from becoming an empty
                    // segment.
                    if (name.Length > 6 && name.Substring(0, 6) == "Module")
                    {
                        name = name.Replace("Module", "");
                    }

                    // Adding the segment and an underscore builds the child path. For
                    // Block3.Module29 the child prefix becomes System_SetUp_Block3_29_.
                    SetKeys(ptype, prefix + name + "_", node);

                }
                else
                {
                    // A leaf Q under that prefix gets the key System.SetUp.Block3.29.Q.
                    // Underscores inside a property name are turned into dots as well, so a
                    // property named A_B appears as A.B.
                    string key = (prefix + pi.Name).Replace("_", ".");

                    // A repeated key overwrites the earlier owner and property pair instead of
                    // throwing. When two paths flatten to the same key, the last one walked wins.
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
       /// Fills parameter by position: Block1 to Blocks[0] through Block4 to Blocks[3], and module
       /// N to Modules[N]. A null block is skipped, but a present one indexes these lists directly.
       /// So parameter needs four blocks with at least 6, 30, 30 and 6 modules.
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

                // Only Module0's TransferArm decides the access modules for the whole block, and
                // the same rule holds for each block below.
                parameter.Blocks[0].TransferArmAccessModules =ParameterManager.GetArmAccessModule( System_SetUp.Block1.Module0.TransferArm);
                System_SetUp.Block1.AccessHomePosition.SetParameterValue(parameter.Blocks[0].AccessHomePosition);
                System_SetUp.Block1.WaferCheckPosition.SetParameterValue(parameter.Blocks[0].WaferCheckPosition);
            }

          // The shared dispense list is refilled by Block2 and Block3 below on every call.
          ParameterManager.Instance.ModuleDispenseConfigList.Clear();
          // The list is cleared before this check. So when Block2 is null, the list ends up with
          // only Block3's entries, and when both are null it stays empty.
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

                // Modules 1 to 4 are added when their Name passes the spin check, and modules 5,
                // 15 and 17 when it passes the ADH check. Each entry is keyed by the ID of the
                // parameter module at the same index. Its value is what GetDispenseConfigs builds
                // from that module's DispenseConfig and Name.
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
          // Block3 is the PRB2 block. It maps to parameter.Blocks[2] with the same thirty-module
          // layout as Block2.
          if (System_SetUp.Block3 != null)
            {
                System_SetUp.Block3.Module0.SetParameterValue(parameter.Blocks[2].Modules[0]);
                System_SetUp.Block3.Module1.SetParameterValue(parameter.Blocks[2].Modules[1]);
                System_SetUp.Block3.Module2.SetParameterValue(parameter.Blocks[2].Modules[2]);
                System_SetUp.Block3.Module3.SetParameterValue(parameter.Blocks[2].Modules[3]);
                System_SetUp.Block3.Module4.SetParameterValue(parameter.Blocks[2].Modules[4]);
                System_SetUp.Block3.Module5.SetParameterValue(parameter.Blocks[2].Modules[5]);
                System_SetUp.Block3.Module6.SetParameterValue(parameter.Blocks[2].Modules[6]);
                System_SetUp.Block3.Module7.SetParameterValue(parameter.Blocks[2].Modules[7]);
                System_SetUp.Block3.Module8.SetParameterValue(parameter.Blocks[2].Modules[8]);
                System_SetUp.Block3.Module9.SetParameterValue(parameter.Blocks[2].Modules[9]);
                System_SetUp.Block3.Module10.SetParameterValue(parameter.Blocks[2].Modules[10]);
                System_SetUp.Block3.Module11.SetParameterValue(parameter.Blocks[2].Modules[11]);
                System_SetUp.Block3.Module12.SetParameterValue(parameter.Blocks[2].Modules[12]);
                System_SetUp.Block3.Module13.SetParameterValue(parameter.Blocks[2].Modules[13]);
                System_SetUp.Block3.Module14.SetParameterValue(parameter.Blocks[2].Modules[14]);
                System_SetUp.Block3.Module15.SetParameterValue(parameter.Blocks[2].Modules[15]);
                System_SetUp.Block3.Module16.SetParameterValue(parameter.Blocks[2].Modules[16]);
                System_SetUp.Block3.Module17.SetParameterValue(parameter.Blocks[2].Modules[17]);
                System_SetUp.Block3.Module18.SetParameterValue(parameter.Blocks[2].Modules[18]);
                System_SetUp.Block3.Module19.SetParameterValue(parameter.Blocks[2].Modules[19]);
                System_SetUp.Block3.Module20.SetParameterValue(parameter.Blocks[2].Modules[20]);
                System_SetUp.Block3.Module21.SetParameterValue(parameter.Blocks[2].Modules[21]);
                System_SetUp.Block3.Module22.SetParameterValue(parameter.Blocks[2].Modules[22]);
                System_SetUp.Block3.Module23.SetParameterValue(parameter.Blocks[2].Modules[23]);
                System_SetUp.Block3.Module24.SetParameterValue(parameter.Blocks[2].Modules[24]);
                System_SetUp.Block3.Module25.SetParameterValue(parameter.Blocks[2].Modules[25]);
                System_SetUp.Block3.Module26.SetParameterValue(parameter.Blocks[2].Modules[26]);
                System_SetUp.Block3.Module27.SetParameterValue(parameter.Blocks[2].Modules[27]);
                System_SetUp.Block3.Module28.SetParameterValue(parameter.Blocks[2].Modules[28]);
                System_SetUp.Block3.Module29.SetParameterValue(parameter.Blocks[2].Modules[29]);

                // As in the other blocks, the access modules come from Module0's TransferArm
                // alone.
                parameter.Blocks[2].TransferArmAccessModules = ParameterManager.GetArmAccessModule(System_SetUp.Block3.Module0.TransferArm);
                System_SetUp.Block3.AccessHomePosition.SetParameterValue(parameter.Blocks[2].AccessHomePosition);
                System_SetUp.Block3.WaferCheckPosition.SetParameterValue(parameter.Blocks[2].WaferCheckPosition);

                // Block3 appends to the list Block2 just filled, without clearing it.
                if (ParameterManager.IsSpinModule(System_SetUp.Block3.Module1.Name))
                  ParameterManager.Instance.ModuleDispenseConfigList.Add(parameter.Blocks[2].Modules[1].ID, GetDispenseConfigs(System_SetUp.Block3.Module1.DispenseConfig, System_SetUp.Block3.Module1.Name));
                if (ParameterManager.IsSpinModule(System_SetUp.Block3.Module2.Name))
                  ParameterManager.Instance.ModuleDispenseConfigList.Add(parameter.Blocks[2].Modules[2].ID, GetDispenseConfigs(System_SetUp.Block3.Module2.DispenseConfig, System_SetUp.Block3.Module2.Name));
                if (ParameterManager.IsSpinModule(System_SetUp.Block3.Module3.Name))
                  ParameterManager.Instance.ModuleDispenseConfigList.Add(parameter.Blocks[2].Modules[3].ID, GetDispenseConfigs(System_SetUp.Block3.Module3.DispenseConfig, System_SetUp.Block3.Module3.Name));
                if (ParameterManager.IsSpinModule(System_SetUp.Block3.Module4.Name))
                  ParameterManager.Instance.ModuleDispenseConfigList.Add(parameter.Blocks[2].Modules[4].ID, GetDispenseConfigs(System_SetUp.Block3.Module4.DispenseConfig, System_SetUp.Block3.Module4.Name));

                if (ParameterManager.IsADHModule(System_SetUp.Block3.Module5.Name))
                  ParameterManager.Instance.ModuleDispenseConfigList.Add(parameter.Blocks[2].Modules[5].ID, GetDispenseConfigs(System_SetUp.Block3.Module5.DispenseConfig, System_SetUp.Block3.Module5.Name));
                if (ParameterManager.IsADHModule(System_SetUp.Block3.Module15.Name))
                  ParameterManager.Instance.ModuleDispenseConfigList.Add(parameter.Blocks[2].Modules[15].ID, GetDispenseConfigs(System_SetUp.Block3.Module15.DispenseConfig, System_SetUp.Block3.Module15.Name));
                if (ParameterManager.IsADHModule(System_SetUp.Block3.Module17.Name))
                  ParameterManager.Instance.ModuleDispenseConfigList.Add(parameter.Blocks[2].Modules[17].ID, GetDispenseConfigs(System_SetUp.Block3.Module17.DispenseConfig, System_SetUp.Block3.Module17.Name));
            }
        // The IFB block fills parameter.Blocks[3]. Its six modules follow the same index-for-index
        // pattern as Block1.
        if (System_SetUp.Block4 != null)
            {
                System_SetUp.Block4.Module0.SetParameterValue(parameter.Blocks[3].Modules[0]);
                System_SetUp.Block4.Module1.SetParameterValue(parameter.Blocks[3].Modules[1]);
                System_SetUp.Block4.Module2.SetParameterValue(parameter.Blocks[3].Modules[2]);
                System_SetUp.Block4.Module3.SetParameterValue(parameter.Blocks[3].Modules[3]);
                System_SetUp.Block4.Module4.SetParameterValue(parameter.Blocks[3].Modules[4]);
                System_SetUp.Block4.Module5.SetParameterValue(parameter.Blocks[3].Modules[5]);

                parameter.Blocks[3].TransferArmAccessModules = ParameterManager.GetArmAccessModule(System_SetUp.Block4.Module0.TransferArm);
                System_SetUp.Block4.AccessHomePosition.SetParameterValue(parameter.Blocks[3].AccessHomePosition);
                System_SetUp.Block4.WaferCheckPosition.SetParameterValue(parameter.Blocks[3].WaferCheckPosition);
            }
        }
    
        /// <summary>
        /// The reflection walk reaches this class through System_SetUp. Its four property names
        /// give the block segment of every key, and here Block1 to Block4 line up with parameter
        /// indices 0 to 3.
        /// </summary>
        public class Block4Config : INode
        {
            public CSB Block1 { get; set; } = new CSB();
            public PRB1 Block2 { get; set; } = new PRB1();
            public PRB2 Block3 { get; set; } = new PRB2();
            public IFB Block4 { get; set; } = new IFB();
        }

    }
}
