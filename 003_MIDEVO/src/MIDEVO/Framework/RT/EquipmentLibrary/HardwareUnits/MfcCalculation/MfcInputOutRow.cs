/*
 * Represents one rule row: valve conditions, and output terms that turn device readings into a
 * flow. IsCanOut gates both calculators, so a row contributes 0 unless every listed valve is in
 * its required state. Accumulation adds up MFC feedback and other gases' published feedback, each
 * multiplied by the term's Value. AccumulationPN2Run handles Mfc5 directly, and gives Mfc6 a share
 * weighted by Mfc4's part of Mfc3 plus Mfc4. NameValue carries one term as it was read from the
 * XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Device;
using Torrozo.Core.RT.Device.Devices;
using Torrozo.Core.RT.Device.Unit;

namespace MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.MfcCalculation
{
    public class MfcInputOutRow
    {
        public List<NameValue> InputList { get; set; } = new List<NameValue>();
        public List<NameValue> OutputList { get; set; } = new List<NameValue>();

        // 是否满足计算的输入条件
        private bool IsCanOut(string module)
        {
            // A row with no inputs or no outputs never contributes.
            if (InputList.Count == 0 || OutputList.Count == 0)
                return false;

            foreach (var item in InputList)
            {
                try
                {
                    var value = item.Value;
                    var dev = DEVICE.GetDevice<IoValve>($"{module}.{item.Name}");
                    // A Value of 1 requires the valve's Status to be true, and 0 requires it to be
                    // false; any other Value fails the row.
                    if (dev.Status && value == 1)
                    {
                        continue;
                    }

                    if (!dev.Status && value == 0)
                    {
                        continue;
                    }

                    return false;
                }
                catch (Exception e)
                {
                }
                // Reached only when the device lookup or the Status read throws, so a missing
                // valve also fails the row.
                return false;
            }

            return true;
        }

        // 计算流量
        public double Accumulation(string module, double otherValue = 0)
        {
            double ret = 0;
            if (!IsCanOut(module))
            {
                return 0;
            }
            foreach (var item in OutputList)
            {
                // A term that throws is skipped, and the remaining terms still add up.
                try
                {
                    // Contains matches any control name holding Mfc; the device is looked up as
                    // module.ControlName.
                    if (item.ControlName.Contains("Mfc"))
                    {
                        var dev = DEVICE.GetDevice<IoMfc4>($"{module}.{item.ControlName}");
                        // otherValue is added once per MFC term. Example: a feedback of 20, a
                        // Value of 0.5 and an otherValue of 1 give 11.
                        ret += dev.FeedBack * item.Value + otherValue;
                    }
                    else
                    {
                        // Non-MFC names read another gas's published run feedback, such as
                        // module.Flow.HCL_Run.FeedBack; unknown names add nothing.
                        switch (item.ControlName)
                        {
                            case "HCL":
                                ret += AddOther(Convert.ToDouble(DATA.Poll($"{module}.Flow.HCL_Run.FeedBack")), item.Value);
                                break;
                            case "TMA":
                                ret += AddOther(Convert.ToDouble(DATA.Poll($"{module}.Flow.TMA_Run.FeedBack")), item.Value);
                                break;
                            case "TCS":
                                ret += AddOther(Convert.ToDouble(DATA.Poll($"{module}.Flow.TCS_Run.FeedBack")), item.Value);
                                break;
                            case "PN2":
                                ret += AddOther(Convert.ToDouble(DATA.Poll($"{module}.Flow.PN2_Run.FeedBack")), item.Value);
                                break;
                            default:
                                break;
                        }
                    }
                }
                catch (Exception e)
                {
                }
            }

            return ret;
        }

        // 其他信号控制的控制量，先获取值，然后根据比例系数来计算
        private double AddOther(double other, double coefficient)
        {
            return other * coefficient;
        }

        /// <summary>
        /// Only terms whose control name holds Mfc5 or Mfc6 count here; any other term adds
        /// nothing.
        /// </summary>
        public double AccumulationPN2Run(string module)
        {
            double ret = 0;
            if (!IsCanOut(module))
            {
                return 0;
            }

            foreach (var item in OutputList)
            {
                try
                {
                    if (item.ControlName.Contains("Mfc5"))
                    {
                        var dev = DEVICE.GetDevice<IoMfc4>($"{module}.{item.ControlName}");
                        ret += dev.FeedBack * item.Value;
                    }
                    else if (item.ControlName.Contains("Mfc6"))
                    {
                        // The Mfc6 branch always reads the fixed devices Mfc3, Mfc4 and Mfc6,
                        // whatever the exact ControlName is.
                        var dev3 = DEVICE.GetDevice<IoMfc4>($"{module}.Mfc3");
                        var dev4 = DEVICE.GetDevice<IoMfc4>($"{module}.Mfc4");
                        var dev6 = DEVICE.GetDevice<IoMfc4>($"{module}.Mfc6");
                        var value3 = dev3.FeedBack;
                        var value4 = dev4.FeedBack;
                        var value6 = dev6.FeedBack;
                        // Example: Mfc6 10, Mfc3 3, Mfc4 1 gives 10 * 1/4 = 2.5 times Value. With
                        // Mfc3 plus Mfc4 zero Mfc4 has no share, and nothing is added.
                        if (value3 + value4 != 0)
                            ret += value6 * value4 / (value3 + value4) * item.Value;
                    }
                }
                catch (Exception e)
                {
                }
            }

            return ret;
        }
    }

    public class NameValue
    {
        public string Name { get; set; }
        /// <summary>
        /// For inputs this is the required valve state, 1 or 0; for outputs it is the multiplier.
        /// </summary>
        public double Value { get; set; }

        // 预留一个信号，加入其他控制量
        public string ControlName { get; set; }
    }
}
