using Talrolor.Core;
using System;

namespace MIDEVO.Framework.RT.Core.Managers.PDS
{
    /// <summary>
    /// It's the per run Facility History data.
    /// For every run, it will create a ProcessRunData instance, the ProcessRunData will aggregate all facility history data for this run.
    /// The ProcessRunData will be saved when the run finish, or abort.
    /// </summary>
    public class ProcessDataStatPerRun : BindableBase
    {
        private DateTime _statStart;
        private DateTime? _statEnd;

        /// <summary>
        /// Rebuilds a finished run from stored totals; the index, uid and times are taken as given,
        /// not regenerated.
        /// </summary>
        public ProcessDataStatPerRun(int index, System.Guid uid, string module, string recipeName, string waferUid, DateTime beginTime, 
            DateTime endTime, double h2, double ar, double pn2, double hcl, double sih4, double cxhx, double tcs, double tma, double heaterPowerConsumption) : this(module)
        {
            Index = index;
            Module = module;
            StatisticsUid = uid;
            RecipeName = recipeName;
            WaferId = waferUid;
            StatisticsStart = beginTime;
            StatisticsEnd = endTime;
            H2.Total = h2;
            Ar.Total = ar;
            PN2.Total = pn2;
            HCL.Total = hcl;
            SiH4.Total = sih4;
            // The C2H4 counter is filled from the value passed as cxhx.
            C2H4.Total = cxhx;
            TCS.Total = tcs;
            TMA.Total = tma;
            HeaterPowerConsumption.Total = heaterPowerConsumption;
        }

        /// <summary>
        /// Create a new ProcessRunData instance, the ProcessRunData instance is not bind to wafer instance.
        /// </summary>
        /// <param name="module">The name of Facility History feature defined, such as VTM1 or PM1, EtherCAT... It's the name of feature creates this instance.</param>
        public ProcessDataStatPerRun(string module)
        {
            // Every new run gets a fresh uid, which becomes the key of its database row.
            StatisticsUid = Guid.NewGuid();
            Module = module;
            WaferId = string.Empty;
            RecipeName = string.Empty;
            // The start time is the creation time, which the manager uses to number runs in order.
            StatisticsStart = DateTime.Now;

            // Gas feedback is in sccm; the counter multiplies by seconds, so dividing by 60 gives
            // standard cubic centimetres.
            H2 = new ProcessDataStatCounter("H2", module, FilterSccmToSccs);
            Ar = new ProcessDataStatCounter("Ar", module, FilterSccmToSccs);
            PN2 = new ProcessDataStatCounter("PN2", module, FilterSccmToSccs);
            HCL = new ProcessDataStatCounter("HCL", module, FilterSccmToSccs);
            SiH4 = new ProcessDataStatCounter("SiH4", module, FilterSccmToSccs);
            C2H4 = new ProcessDataStatCounter("C2H4", module, FilterSccmToSccs);
            TCS = new ProcessDataStatCounter("TCS", module, FilterSccmToSccs);
            TMA = new ProcessDataStatCounter("TMA", module, FilterSccmToSccs);
            // Heater energy is the sum of three PSU and three SCR power feedbacks; power times
            // seconds divided by 3600 yields hours-based units, for example 36 kW for 100 s gives
            // 1 kWh.
            HeaterPowerConsumption = new ProcessDataStatCounter("HeaterPowerConsumption", module, FilterKwhToKws,
                module + ".PSU1.OutputPowerFeedBack", module + ".PSU2.OutputPowerFeedBack", module + ".PSU3.OutputPowerFeedBack",
                module + ".SCR1.PowerFeedBack", module + ".SCR2.PowerFeedBack", module + ".SCR3.PowerFeedBack");
        }

        /// <summary>
        /// Create a new ProcessRunData instance, the ProcessRunData instance is bind to wafer instance and is an ongoing process.
        /// </summary>
        /// <param name="module">The module name creates this instance.</param>
        /// <param name="waferId">The wafer uid.</param>
        public ProcessDataStatPerRun(string module, string waferId) : this(module)
        {
            WaferId = waferId;
        }

        /// <summary>
        /// Unique index of ProcessRunData instance.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// The name of Facility History feature defined, such as VTM1 or PM1, EtherCAT... It's the name of feature creates this instance.
        /// </summary>
        public string Module { get; set; }

        /// <summary>
        /// The unique id of wafer.
        /// </summary>
        public string WaferId { get; }

        /// <summary>
        /// The recipe name for this process data measure if start, or the trigger if end.
        /// </summary>
        public string RecipeName { get; internal set; }

        /// <summary>
        /// The unique id of ProcessRunData instance.
        /// </summary>
        public Guid StatisticsUid { get; }

        /// <summary>
        /// The ProcessRunData instance created date and time.
        /// </summary>
        public DateTime StatisticsStart
        {
            get => _statStart;
            set => Set(ref _statStart, value);
        }

        /// <summary>
        /// The StatisticsFinish date and time, or null if ongoing.
        /// </summary>
        public DateTime? StatisticsEnd
        {
            get => _statEnd;
            set => Set(ref _statEnd, value);
        }

        /// <summary>
        /// Gas H2 Measurement
        /// </summary>
        public ProcessDataStatCounter H2 { get; }

        /// <summary>
        /// Gas Ar Measurement
        /// </summary>
        public ProcessDataStatCounter Ar { get; }

        /// <summary>
        /// Gas PN2 Measurement
        /// </summary>
        public ProcessDataStatCounter PN2 { get; }

        /// <summary>
        /// Gas HCL Measurement
        /// </summary>
        public ProcessDataStatCounter HCL { get; }

        /// <summary>
        /// Gas SiH4 Measurement
        /// </summary>
        public ProcessDataStatCounter SiH4 { get; }

        /// <summary>
        /// Gas C2H4 Measurement
        /// </summary>
        public ProcessDataStatCounter C2H4 { get; }

        /// <summary>
        /// Gas TCS Measurement
        /// </summary>
        public ProcessDataStatCounter TCS { get; }

        /// <summary>
        /// Gas TMA Measurement
        /// </summary>
        public ProcessDataStatCounter TMA { get; }

        /// <summary>
        /// Heater Power Consumption
        /// </summary>
        public ProcessDataStatCounter HeaterPowerConsumption { get; }

        /// <summary>
        /// Example: a sum of 600 (sccm times seconds) becomes 10.
        /// </summary>
        private double FilterSccmToSccs(double sccm)
        {
            return sccm / 60.0;
        }
        /// <summary>
        /// Example: a sum of 7200 (kW times seconds) becomes 2.
        /// </summary>
        private double FilterKwhToKws(double kwh)
        {
            return kwh / 3600.0;
        }

        /// <summary>
        /// Measure the defined items, H2, Ar, PN2, HCL, SiH4, C2H4, TCS, etc, the gas flow since ProcessRunData created.
        /// </summary>
        public void Accumulate()
        {
            H2.Accumulate();
            Ar.Accumulate();
            PN2.Accumulate();
            HCL.Accumulate();
            SiH4.Accumulate();
            C2H4.Accumulate();
            TCS.Accumulate();
            TMA.Accumulate();
            HeaterPowerConsumption.Accumulate();
        }
    }
}
