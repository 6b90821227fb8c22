/*
 * Computes a chamber's gas flow feedback on every monitor cycle, using rule rows loaded from an
 * XML file. The constructor reads the node attributes and takes an efficiency ratio from system
 * config. Initialize publishes FeedBack, plus FeedBackSpecial for names holding PN2_Vent,
 * registers a callback that rereads the ratio whenever the config changes, and loads the rows.
 * HandleMonitor then adds up each row's contribution, using the PN2 formula for the PN2_Run and
 * PN2_Vent names. It clamps the sum at zero and scales it by the ratio. The rows are built once in
 * ReadXML and are only read after that.
 */
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Device;
using Torrozo.Core.RT.Device.Devices;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.RT.Log;
using Torrozo.Core.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.MfcCalculation
{
    /// <summary>
    /// 计算每个工艺腔的流量
    /// </summary>
    public class MfcCalculation : BaseDevice, IDevice
    {
        public double FeedBack { get; set; } = 0;
        public double PN2_VentSpecial { get; set; } = 0;
        /// <summary>
        /// Multiplier applied to the summed flow; it stays 1 when the node has no scConfigName.
        /// </summary>
        private double FlowRatio { get; set; } = 1;
        /// <summary>
        /// Holds one entry per child of the XML root, in file order; the PN2_Vent branch of
        /// HandleMonitor depends on this order.
        /// </summary>
        private List<MfcInputOutRow> InputOutList = new List<MfcInputOutRow>();
        private string fileName, ScConfigName;

        public MfcCalculation(string module, System.Xml.XmlElement node, string ioModule = "")
        {
            var moduleAttribute = node.GetAttribute("module");
            // An explicit module attribute on the node overrides the module passed in.
            Module = string.IsNullOrEmpty(moduleAttribute) ? module : moduleAttribute;
            Name = node.GetAttribute("id");
            Display = node.GetAttribute("display");
            ScConfigName = node.GetAttribute("scConfigName");
            fileName = node.GetAttribute("fileName"); // 配置文件的名称（比如PN2_Run.xml）
            // GetAttribute returns an empty string for a missing attribute, so a length above zero
            // means the attribute was given.
            if (ScConfigName.Length > 0)
                FlowRatio = SC.GetValue<double>($"PM.{Module}.Efficiency.{ScConfigName}");
        }

        public bool Initialize()
        {
            // Contains matches any name that holds PN2_Vent, whereas the special branch in
            // HandleMonitor needs the exact name.
            if (Name.Contains("PN2_Vent"))
                DATA.Subscribe($"{Module}.Flow.{Name}.FeedBackSpecial", () => PN2_VentSpecial, SubscriptionAttribute.FLAG.IgnoreSaveDB);
            DATA.Subscribe($"{Module}.Flow.{Name}.FeedBack", () => FeedBack);
            // The callback ignores the value passed to it and rereads the ratio from config.
            SC.RegisterValueChangedCallback($"PM.{Module}.Efficiency.{ScConfigName}", delegate (object o) { Set_Callback(o.ToString()); });
            if (fileName.Length > 0)
                ReadXML(@"Config\PM\MfcCalculation\" + fileName);
            return true;
        }
        public void Set_Callback(string b="")
        {
            FlowRatio = SC.GetValue<double>($"PM.{Module}.Efficiency.{ScConfigName}");
        }
        // 读取文件，获取流量计算信号
        public void ReadXML(string fileName)
        {
            // Any exception, such as a missing file or a Value that is not a number, ends loading.
            // Rows added before it stay in InputOutList, and Initialize still returns true.
            try
            {
                var doc = new XmlDocument();
                doc.Load(fileName);
                var root = doc.DocumentElement;
                var lstNodes = root.ChildNodes;

                foreach (XmlNode node in lstNodes)
                {
                    // Each root child becomes one row holding its valve conditions and its output
                    // terms.
                    var row = new MfcInputOutRow();

                    // 读取输入条件
                    var lstChildren = node.SelectNodes("Condition/Inputs/Input");
                    if (lstChildren != null)
                    {
                        foreach (var item in lstChildren)
                        {
                            var element = item as XmlElement;
                            if (element == null)
                            {
                                continue;
                            }
                            var obj = new NameValue
                            {
                                Name = element.GetAttribute("Name"),
                                Value = Convert.ToDouble(element.GetAttribute("Value")),
                                ControlName = element.GetAttribute("ControlName")
                            };
                            row.InputList.Add(obj);
                        }
                    }

                    lstChildren = node.SelectNodes("Condition/Outputs/Output");
                    if (lstChildren != null)
                    {
                        foreach (var item in lstChildren)
                        {
                            var element = item as XmlElement;
                            if (element == null)
                            {
                                continue;
                            }
                            var obj = new NameValue
                            {
                                Name = element.GetAttribute("Name"),
                                Value = Convert.ToDouble(element.GetAttribute("Value")),
                                ControlName = element.GetAttribute("ControlName"),
                            };
                            row.OutputList.Add(obj);
                        }
                    }

                    InputOutList.Add(row);
                }
            }
            catch (Exception e)
            {
            }
        }

        protected override void HandleMonitor()
        {
            double flowSum = 0;
            // With no rows loaded, FeedBack is not recomputed and keeps its last value.
            if (InputOutList.Count > 0)
            {
                for (int i = 0; i < InputOutList.Count; i++)
                {
                    if (Name == "PN2_Run")
                        flowSum += InputOutList[i].AccumulationPN2Run(Module);
                    else if (Name == "PN2_Vent")
                    {
                        var value = InputOutList[i].AccumulationPN2Run(Module);
                        // For PN2_Vent, the third row's result is published on its own as
                        // PN2_VentSpecial and is left out of the sum.
                        if (i == 2)
                        {
                            PN2_VentSpecial = value;
                        }
                        else
                            flowSum += value;
                    }
                    else
                        flowSum += InputOutList[i].Accumulation(Module);
                }

                // Example: row results of 4 and 2 with a FlowRatio of 0.5 give a FeedBack of 3; a
                // negative sum publishes 0.
                if (flowSum < 0)
                    flowSum = 0;
                FeedBack = flowSum * FlowRatio;
            }
        }

        public void Terminate()
        {
        }

        public void Reset()
        {
        }
    }
}
