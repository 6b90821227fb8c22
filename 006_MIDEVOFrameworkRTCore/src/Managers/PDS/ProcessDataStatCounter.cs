using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Log;
using Torrozo.Core.Util;
using Talrolor.Core;
using System;

namespace MIDEVO.Framework.RT.Core.Managers.PDS
{
    /// <summary>
    /// Countable type of process data statistics.
    /// </summary>
    public class ProcessDataStatCounter : BindableBase
    {
        private Func<double, double> _dataFilter;
        private DateTime _lastPollingTime = DateTime.MinValue;

        private readonly R_TRIG _trigDataPollingError = new R_TRIG();
        private readonly R_TRIG _rTrigPollDataFailed = new R_TRIG();

        /// <summary>
        /// Create a counter to calculate total value of gas flow.
        /// </summary>
        /// <param name="name">The counter name, define the data path for process counter.</param>
        /// <param name="module">The module name.</param>
        /// <param name="filter"></param>
        public ProcessDataStatCounter(string name, string module, Func<double, double> filter= null)
        {
            Name = name;
            Module = module;
            _dataFilter = filter;
            // By default the run line and the vent line are both summed, so gas sent to vent is
            // counted as consumed too.
            DataPath = new[] { module + ".Flow." + name + "_Run.FeedBack", module + ".Flow." + name + "_Vent.FeedBack" };
        }

        /// <summary>
        /// Create a counter to calculate total value of gas flow.
        /// </summary>
        /// <param name="name">The counter name, define an unique name of counter.</param>
        /// <param name="module">The module name.</param>
        /// <param name="filter"></param>
        /// <param name="dataPath">The data path for process counter.</param>
        public ProcessDataStatCounter(string name, string module, Func<double, double> filter = null, params string[] dataPath) : this(name, module, filter)
        {
            // This replaces the default run and vent paths set by the chained constructor.
            DataPath = dataPath;
            Total = 0;
        }

        /// <summary>
        /// Create a counter to calculate total value of gas flow.
        /// </summary>
        /// <param name="name">The counter name, define the data path for process counter.</param>
        /// <param name="module">The module name.</param>
        /// <param name="initValue">The initial value.</param>
        /// <param name="filter"></param>
        public ProcessDataStatCounter(string name, string module, double initValue, Func<double, double> filter = null) : this(name, module, filter)
        {
            Total = initValue;
        }

        /// <summary>
        /// Create a counter to calculate total value of process data.
        /// </summary>
        /// <param name="name">The counter name, define an unique name of counter.</param>
        /// <param name="module">The module name.</param>
        /// <param name="initValue">The initial value.</param>
        /// <param name="filter"></param>
        /// <param name="dataPath">The data path for process counter.</param>
        public ProcessDataStatCounter(string name, string module, double initValue, Func<double, double> filter = null, params string[] dataPath) : this(name, module, filter, dataPath)
        {
            Total = initValue;
        }

        /// <summary>
        /// Name of this stat item, such as H2, Ar, SiH4, etc.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Module of this flow path belongs to.
        /// </summary>
        public string Module { get; }

        /// <summary>
        /// Date path for this counter.
        /// </summary>
        public string[] DataPath { get; }

        /// <summary>
        /// The accumulation of data.
        /// </summary>
        public double Total { get; internal set; }

        /// <summary>
        /// Accumulate process data path value.
        /// </summary>
        public void Accumulate()
        {
            // Each call integrates the polled rate over the wall-clock time since the previous
            // call, so a 1000 ms timer gives roughly one second per sample and a late tick is
            // credited with its full gap.
            var passedTime = DateTime.Now - _lastPollingTime;
            // On the first call there is no previous poll, so one second is assumed; without this
            // the gap from DateTime.MinValue would multiply the first sample by thousands of
            // years.
            if (_lastPollingTime == DateTime.MinValue)
                passedTime = TimeSpan.FromSeconds(1);

            double total = 0;
            foreach (var path in DataPath)
            {
                var data = DATA.Poll(path);
                // The trigger is shared by all paths and is fed on every path, so the failure log
                // fires only on a change from a polled value to a null one, not on every failed
                // poll.
                _rTrigPollDataFailed.CLK = data == null;
                if (_rTrigPollDataFailed.Q)
                    LOG.Error("Failed to count " + path + ", unable to poll data from RT");
                // A null path is skipped and adds nothing, while the other paths still count.
                if (data == null)
                    continue;

                var valueStr = data.ToString();
                if (double.TryParse(valueStr, out var value))
                {
                    // Example: 120 sccm over 1.5 s adds 180 here, which the sccm filter later
                    // divides by 60 to give 3 scc.
                    total += value * passedTime.TotalSeconds;
                    // A successful parse re-arms the parse-error trigger so the next bad value is
                    // logged again.
                    _trigDataPollingError.RST = true;
                } 
                else
                {
                    _trigDataPollingError.CLK = true;
                    if (_trigDataPollingError.Q)
                    {
                        LOG.Error($"Unable to polling data {path} or the data({valueStr}) is not double value.");
                    }
                    // An unparsable value stops the loop, so paths after it add nothing this tick
                    // while the values already summed from earlier paths are kept.
                    break;
                }
            }
            // The filter converts the summed rate-times-seconds into the stored unit; with no
            // filter the raw sum is added.
            Total += _dataFilter?.Invoke(total) ?? total;
            // The time is stamped after polling, so the next gap also takes in the time spent
            // polling.
            _lastPollingTime = DateTime.Now;
        }

        /// <summary>
        /// The description of process data statistics, such as 'H2: 12798.153'
        /// </summary>
        public override string ToString() => $"{Name}: {Total:F1}";
    }
}
