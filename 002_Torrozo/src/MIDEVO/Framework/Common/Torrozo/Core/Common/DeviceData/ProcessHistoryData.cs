using System.Collections.Generic;
using System.Linq;

namespace MIDEVO.Framework.Common.Torrozo.Core.Common.DeviceData
{
    /// <summary>
    /// One recipe run of the process_data table, with its wafer.
    /// </summary>
    public class RecipeProcessHistoryData
    {
        public string PmModel { get; set; }
        public string XPath { get; set; }
        public string Status { get; set; }
        public string ProcessGuid { get; set; }
        public string BeginTime { get; set; }
        public string EndTime { get; set; }
        public string WaferDataGuid { get; set; }
        public string WaferInf { get; set; }
        public string TrayInf { get; set; }

        /// <summary>
        /// The recipe's name: the last part of its path.
        /// </summary>
        public string Name => XPath?.Split('\\', '/').Last();
    }

    /// <summary>
    /// One step of a recipe run, from the recipe_step_data table.
    /// </summary>
    public class ProcessHistoryData
    {
        public string RecipeName { get; set; }
        public string StepNumber { get; set; }
        public string StepName { get; set; }
        public string StepBeginTime { get; set; }
        public string StepEndTime { get; set; }
        public string StepTime { get; set; }
    }

    /// <summary>
    /// A recorded value of a module shown in the process history: its DATA name without the module.
    /// </summary>
    public class ProcessDeviceItem
    {
        public string Display { get; set; }
        public string Property { get; set; }
        public string Unit { get; set; }
        public bool IsPropertyExists { get; set; }
    }

    /// <summary>
    /// The series of one recorded value over a step: values with their times (DateTime ticks).
    /// </summary>
    public class ProcessHistoryDeviceData
    {
        public string DeviceName { get; set; }
        public string DATASubscribeName { get; set; }
        public string Unit { get; set; }
        public bool IsPropertyExists { get; set; }
        public string StepNumber { get; set; }
        public string StepName { get; set; }
        public List<float> DeviceValue { get; set; } = new List<float>();
        public List<string> TimeStamp { get; set; } = new List<string>();
        public float Min { get; private set; }
        public float Max { get; private set; }
        public float Average { get; private set; }

        /// <summary>
        /// The series' minimum, maximum and average; zero for an empty series.
        /// </summary>
        public void CalculateData()
        {
            if (DeviceValue.Count == 0)
                return;
            Min = DeviceValue.Min();
            Max = DeviceValue.Max();
            Average = DeviceValue.Average();
        }
    }
}
