/*
 * Keeps per-gas totals of run and vent volume over a chosen time range, and publishes them as
 * JSON. Initialize builds one DataFlow per entry in NameList, then registers the data item and the
 * FlowName.Query operation. A query returns at once. Background tasks fetch each Run and Vent
 * total through MfcSqlHelp.Query and write it into the matching DataFlow, so readers see the
 * totals change as the tasks finish.
 */
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Device;
using Torrozo.Core.RT.Device.Devices;
using Torrozo.Core.RT.OperationCenter;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.RT.Log;
using Torrozo.Core.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml;

namespace MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.MfcCalculation
{
    public class MfcManager : BaseDevice, IDevice
    {
        public List<string> NameList;

        /// <summary>
        /// Set by each query and read later by the tasks it starts, so every lookup from one query
        /// uses the range stored when it runs.
        /// </summary>
        private DateTime start;
        private DateTime end;
        public List<DataFlow> DataFlowList;

        private readonly object locker = new object();

        public MfcManager(string module, XmlElement node, string ioModule = "")
        {
            // The order matters, because QueryRunVentVolume takes the first name contained in the
            // flow key.
            NameList = new List<string> { "Ar", "H2", "C2H4", "SiH4", "HCL", "PN2", "TCS", "TMA" };
            var moduleAttribute = node.GetAttribute("module");
            Module = string.IsNullOrEmpty(moduleAttribute) ? module : moduleAttribute;
            Name = node.GetAttribute("id");
            Display = node.GetAttribute("display");
            DeviceID = node.GetAttribute("schematicId");
        }

        public bool Initialize()
        {
            // Rebuilt on each Initialize, which drops any totals held from earlier queries.
            DataFlowList = new List<DataFlow>();
            foreach (var flow in NameList)
                DataFlowList.Add(new DataFlow { Name = flow });

            DATA.Subscribe($"{Module}.{nameof(MfcManager)}.DataFlow", () => GetDataFlowJsonString());
            OP.Subscribe($"{Module}.FlowName.Query", (string cmd, object[] args) => Query(args));
            return true;
        }

        public void Terminate()
        {

        }

        public void Reset()
        {

        }

        private string GetDataFlowJsonString()
        {
            // Serialized on every poll, so it shows whatever totals the background tasks have
            // written so far.
            return JsonConvert.SerializeObject(DataFlowList);
        }

        private bool Query(object[] objects)
        {
            Task.Run(() =>
            {
                // The arguments are name, start and end, in that order; the name "All" queries
                // every entry of NameList.
                var flowName = objects[0].ToString();
                start = Convert.ToDateTime(objects[1]);
                end = Convert.ToDateTime(objects[2]);
                if (flowName == "All")
                {
                    foreach (var name in NameList)
                    {
                        QueryRunVentVolume($"Flow.{name}_Run");
                        QueryRunVentVolume($"Flow.{name}_Vent");
                    }
                }
                else
                {
                    QueryRunVentVolume($"Flow.{flowName}_Run");
                    QueryRunVentVolume($"Flow.{flowName}_Vent");
                }
            });
            return true;
        }

        private void QueryRunVentVolume(string flowName)
        {
            Task.Run(() =>
            {
                var volume = MfcSqlHelp.Query(Module, flowName, start, end);
                foreach (var item in DataFlowList)
                {
                    // Example: for Flow.H2_Vent, the H2 entry matches and its VentVolume is set.
                    if (flowName.Contains(item.Name))
                    {
                        if (flowName.Contains("Run"))
                            item.RunVolume = volume * 1.66667 * Math.Pow(10, -7);
                        else
                            item.VentVolume = volume * 1.66667 * Math.Pow(10, -7);
                        break;
                    }
                }
            });
        }
    }

}
