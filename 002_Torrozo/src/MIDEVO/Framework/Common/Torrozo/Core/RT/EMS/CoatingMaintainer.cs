/*
 * Tracks coating thickness for one module as a maintenance plan: each Monitor scan reads the
 * thickness recorded for the current start date, compares it with the threshold and marks the plan
 * as timed out once it goes over. As soon as all of its items report maintained since the start
 * date, the plan resets itself to a new start date with a zero thickness row. For PM1 and PM2 the
 * processing flag is polled from the data center; other modules keep the base default. State lives
 * in the protected Maintainer fields and is copied to the shared info object by UpdateInfo before
 * base.Monitor checks the timeout trigger.
 */
using System;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.DBCore;
using Torrozo.Core.RT.Event;
using Torrozo.Core.Util;
using MIDEVO.Framework.Common.DBCore;

namespace MIDEVO.Framework.Common.Torrozo.Core.RT.EMS
{
    public class CoatingMaintainer : Maintainer
    {
        public CoatingMaintainer()
        {

        }

        /// <param name="item">iterm集合信息</param>
        /// <param name="name"> 维护名称 </param>
        /// <param name="threshold">阈值</param>
        public CoatingMaintainer(EMS.MaintainerItemCollection item,
            string name,
            string module,
            int index,
            string description,
            bool enabled,
            DateTime startdate,
            double threshold,
            EMS.TimeUnit timedisplayunit)
            : base(item, name, module, index, description, enabled, startdate, threshold, timedisplayunit)
        {
            // Type tag read by MaintainerInfo.ShortType, DisplayName and EqualsTypeNameModule; the
            // base constructor leaves it unset.
            _info.Type = "CoatingMaintainer";
            // Only PM1 and PM2 poll a live processing flag; any other module keeps the base
            // delegate that always reports true.
            if (_info.Module == "PM1" || _info.Module == "PM2")
            {
                _getProcessing = () =>
                {
                    // A null poll result counts as not processing; a non-null value is cast
                    // straight to bool.
                    object o = DATA.Poll($"{_info.Module}.IsProcessing");
                    if (o != null)
                    {
                        return (bool)o;
                    }

                    return false;
                };
            }
        }

        /// <summary>
        /// Restores a plan from stored info, with the same Type tag and processing poll as the
        /// constructor above.
        /// </summary>
        public CoatingMaintainer(EMS.MaintainerItemCollection item, EMS.MaintainerInfo info, DateTime startdate, double threshold)
            : base(item, info, startdate, threshold)
        {
            _info.Type = "CoatingMaintainer";
            if (_info.Module == "PM1" || _info.Module == "PM2")
            {
                _getProcessing = () =>
                {
                    object o = DATA.Poll($"{_info.Module}.IsProcessing");
                    if (o != null)
                    {
                        return (bool)o;
                    }

                    return false;
                };
            }
        }

        public override void Monitor()
        {
            DateTime curtime = DateTime.Now;
            // Sampled here so that UpdateInfo below publishes this scan's value; base.Monitor
            // samples it again.
            _isProcessing = _getProcessing();
            // A disabled plan or one with no items shows as idle: not timed out, with zero value
            // and zero time past the deadline.
            if (!_info.Enable || _itemCollection.Count == 0)
            {
                _isTimeOut = false;
                _timeExceed = 0;
                _value = 0;
            }
            else
            {
                // Order matters: the thickness is read before the item check, and a Reset
                // triggered there zeroes _value and moves _startDate, so the comparison below then
                // runs against the fresh cycle.
                UpdateValue();
                _itemCollection.CheckAllItemMaintained(_startDate);
                if (_unMaintainedCount == 0)
                {
                    Reset();
                }

                // Worked example: with threshold 100, a thickness of 120 gives _valueExceed 20 and
                // a timeout, while a thickness of 70 gives _valueExceed 0 and _valueElapsed 30.
                _valueExceed = _value - _threshold;
                if (_valueExceed <= 0)
                {
                    _valueExceed = 0;
                }

                if (_valueExceed > 0)
                {
                    // The trigger time is taken only on the first scan over the threshold, so
                    // _timeExceed keeps growing from that moment until Reset clears it.
                    if (!_isTimeOut && !_trigDate.HasValue)
                    {
                        _trigDate = curtime;
                    }

                    _isTimeOut = true;
                    if (_unMaintainedCount != 0)
                    {
                        if (_trigDate.HasValue)
                        {
                            // Kept in seconds here; Maintainer.UpdateInfo converts it to the
                            // plan's display unit.
                            _timeExceed = DateTimeHelper.DateTimeSubtraction(_trigDate.Value, curtime, TimeUnit.Seconds);
                        }

                        _valueElapsed = 0;
                    }
                }
                else
                {
                    _timeExceed = 0;
                    _valueElapsed = _threshold - _value;
                }
            }

            // Copies this scan's figures to _info; base.Monitor then feeds _isTimeOut to the
            // deadline trigger.
            UpdateInfo();
            base.Monitor();
        }

        /// <summary>
        /// Reads the thickness row keyed by the start date text and the module name, with quotes in
        /// the module doubled for the SQL literal. When there are several rows, or no data set,
        /// _value is left unchanged. When there is no row, one is inserted at zero; its key matches
        /// later queries because both the query and the insert use the default DateTime to string
        /// conversion.
        /// </summary>
        private void UpdateValue()
        {
            string sql = $"Select \"thickness\" from \"pm_thickness_data2\" " +
                $"where \"startdate\"='{_startDate}' and \"pm_name\"='{_info.Module?.Replace("'", "''")}';";
            var dt = DB.ExecuteDataSet(sql);
            if (dt != null && dt.Tables != null && dt.Tables.Count == 1)
            {
                if (dt.Tables[0].Rows.Count == 1)
                {
                    _value = Convert.ToDouble(dt.Tables[0].Rows[0]["thickness"].ToString());
                }
                else if (dt.Tables[0].Rows.Count == 0)
                {
                    ThinknessDataRecorder.InsertPMThinkness(_startDate.ToString(), _info.Module, 0);
                }
            }
        }

        /// <summary>
        /// Refuses, with a warning, when the plan is disabled, and also refuses while any item is
        /// unmaintained. Otherwise it begins a new cycle from now with zero thickness and the full
        /// threshold remaining, then base.Reset raises OnSave.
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
            _startDate = DateTime.Now;
            _trigDate = null;
            _value = 0;
            // Creates the thickness row for the new start date so that the next UpdateValue query
            // finds it.
            ThinknessDataRecorder.InsertPMThinkness(_startDate.ToString(), _info.Module, 0);

            _timeExceed = 0;
            _valueExceed = 0;
            _valueElapsed = _threshold;
            // Items are re-checked against the new start date so that the counts published by
            // UpdateInfo belong to the new cycle.
            _itemCollection.CheckAllItemMaintained(_startDate);
            UpdateInfo();
            return base.Reset();
        }

        /// <summary>
        /// Copies the value-based figures; base.UpdateInfo adds the dates, flags, item counts and
        /// the converted time past the deadline.
        /// </summary>
        public override void UpdateInfo()
        {
            _info.Value = _value;
            _info.Threshold = _threshold;
            _info.ValueExceed = _valueExceed;
            _info.ValueElapsed = _valueElapsed;
            base.UpdateInfo();
        }

        /// <summary>
        /// Maintainer.SetStartDate always returns true; the new date decides which thickness row
        /// UpdateValue reads next.
        /// </summary>
        public override bool SetStartDate(DateTime t)
        {
            if (!base.SetStartDate(t))
            {
                return false;
            }

            _startDate = t;
            return true;
        }

        /// <summary>
        /// Maintainer.SetThreshold rejects zero or negative values with a warning, so only an
        /// accepted value is stored.
        /// </summary>
        public override bool SetThreshold(double threshold, params object[] args)
        {
            if (!base.SetThreshold(threshold))
            {
                return false;
            }

            _threshold = threshold;
            return true;
        }
    }
}
