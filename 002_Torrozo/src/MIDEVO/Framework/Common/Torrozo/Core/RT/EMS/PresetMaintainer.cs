/*
 * Runs a fixed-duration maintenance plan whose deadline is the start date plus the threshold in
 * seconds; the deadline is recomputed whenever the start date, the threshold or the cycle changes.
 * Monitor compares the clock with that deadline, tracking either the time past it or the time
 * left, and reports the seconds since the start as the value. When every item has been maintained,
 * the plan resets itself to a new cycle starting now. Processing is always reported as true.
 */
using System;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Event;
using MIDEVO.Framework.Common.Utilities;

namespace MIDEVO.Framework.Common.Torrozo.Core.RT.EMS
{
    public class PresetMaintainer : TimeMaintainer
    {
        public PresetMaintainer()
        {
        }

        public PresetMaintainer(MaintainerItemCollection item,
            string name,
            string module,
            int index,
            string description,
            bool enabled,
            DateTime startdate,
            double threshold,
            TimeUnit timeunit)
            : base(item, name, module, index, description, enabled, startdate, threshold, timeunit)
        {
            _info.Type = "PresetMaintainer";
            // Time-based plans count regardless of chamber activity, so the processing flag is
            // fixed at true.
            _getProcessing = () => true;
            // Sets _trigDate before the first Monitor call, which reads its Value.
            CalculateEndDate();
        }

        public PresetMaintainer(MaintainerItemCollection item, MaintainerInfo info, DateTime startdate, double threshold)
            : base(item, info, startdate, threshold)
        {
            _info.Type = "PresetMaintainer";
            _getProcessing = () => true;
            CalculateEndDate();
        }

        public override void Monitor()
        {
            if (!_info.Enable || _itemCollection.Count == 0)
            {
                _isTimeOut = false;
                _timeExceed = 0;
                _valueElapsed = 0;
                _value = 0;
            }
            else
            {
                DateTime curtime = DateTime.Now;
                _itemCollection.CheckAllItemMaintained(_startDate);
                if (_unMaintainedCount == 0)
                {
                    Reset();
                }
                else
                {
                    // Example: a start of 08:00 with threshold 3600 gives a deadline of 09:00; at
                    // 09:10 this branch sets _timeExceed and _valueExceed to 600 seconds.
                    if (curtime.CompareTo(_trigDate.Value) > 0)
                    {
                        _isTimeOut = true;
                        _timeExceed = DateTimeHelper.DateTimeSubtraction(_trigDate.Value,
                            curtime, TimeUnit.Seconds);
                        _valueExceed = _timeExceed;
                        _valueElapsed = 0;
                    }
                    else
                    {
                        // Before the deadline, _valueElapsed holds the seconds still left, for
                        // example 1200 at 08:40 in the same case.
                        _isTimeOut = false;
                        _timeExceed = 0;
                        _valueExceed = _timeExceed;
                        _valueElapsed = DateTimeHelper.DateTimeSubtraction(curtime,
                            _trigDate.Value, TimeUnit.Seconds);
                    }
                }

                // Computed after any Reset above, so a fresh cycle shows a value close to zero.
                _value = DateTimeHelper.DateTimeSubtraction(_startDate, curtime, TimeUnit.Seconds);
            }

            base.Monitor();
        }

        /// <summary>
        /// Uses the same guards as the other plans. A new cycle starts now, the deadline moves to
        /// now plus the threshold, and _valueElapsed starts equal to the threshold in seconds.
        /// </summary>
        public override bool Reset()
        {
            if (!_info.Enable)
            {
                EV.PostWarningLog("Maintenance",
                    $"Plan {_info.Name} is disable,can not be reset");
                return false;
            }

            if (!CanReset())
            {
                return false;
            }

            _isTimeOut = false;
            DateTime dt = DateTime.Now;
            _startDate = dt;
            CalculateEndDate();
            _value = 0;
            _timeExceed = 0;
            _valueExceed = _timeExceed;
            _valueElapsed = DateTimeHelper.DateTimeSubtraction(dt, _trigDate.Value, TimeUnit.Seconds);
            _itemCollection.CheckAllItemMaintained(_startDate);
            return base.Reset();
        }

        /// <summary>
        /// The threshold is taken as seconds, so 86400 puts the deadline one day after the start.
        /// </summary>
        protected void CalculateEndDate()
        {
            _trigDate = _startDate.AddSeconds(_threshold);
        }

        public override bool SetThreshold(double threshold, params object[] args)
        {
            if (!base.SetThreshold(threshold, args))
            {
                return false;
            }
            // The deadline is recomputed only after the base accepts the new threshold.
            CalculateEndDate();
            return true;
        }

        public override bool SetStartDate(DateTime t)
        {
            if (!base.SetStartDate(t))
            {
                return false;
            }

            CalculateEndDate();
            return true;
        }
    }
}
