/*
 * Tracks the accumulated process time of one module as a maintenance plan. Each Monitor scan reads
 * the module's process seconds from runtime_data2 and works out the time left against the
 * threshold. Once no time is left, the plan is marked timed out and counts the seconds since that
 * moment until the items are maintained. When every item reports maintained, the plan resets,
 * restarting the module's runtime record and the remaining time. For PM1 and PM2 the processing
 * flag is polled from the data center.
 */
using System;
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.DBCore;
using Torrozo.Core.RT.Event;
using MIDEVO.Framework.Common.DBCore;
using MIDEVO.Framework.Common.Utilities;

namespace MIDEVO.Framework.Common.Torrozo.Core.RT.EMS
{
    public class ProcessMaintainer : TimeMaintainer
    {
        public ProcessMaintainer()
        {
        }

        public ProcessMaintainer(MaintainerItemCollection item,
            string name,
            string module,
            int index,
            string description,
            bool enabled,
            DateTime startdate,
            double threshold,
            TimeUnit timeexceedunit)
            : base(item, name, module, index, description, enabled, startdate, threshold, timeexceedunit)
        {
            // Type tag read by ShortType and EqualsTypeNameModule.
            _info.Type = "ProcessMaintainer";
            // Only PM1 and PM2 poll the live flag, and a null poll counts as not processing; other
            // modules keep the base delegate that always reports true.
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

        public ProcessMaintainer(MaintainerItemCollection item, MaintainerInfo info, DateTime startdate, double threshold)
            : base(item, info, startdate, threshold)
        {
            _info.Type = "ProcessMaintainer";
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
            _isProcessing = _getProcessing();
            // A disabled or empty plan is idle; the zero _valueElapsed set here is never taken as
            // a timeout, because the check below only runs when the plan is enabled.
            if (!_info.Enable || _itemCollection.Count == 0)
            {
                _isTimeOut = false;
                _timeExceed = 0;
                _valueElapsed = 0;
                _value = 0;
            }
            else
            {
                // UpdateValue must run first, because the timeout test below depends on it
                // clamping _valueElapsed to zero.
                UpdateValue();
                _itemCollection.CheckAllItemMaintained(_startDate);
                if (_unMaintainedCount == 0)
                {
                    Reset();
                }

                // Zero remaining time means the limit is reached; for example, threshold 36000
                // with 40000 process seconds leaves _valueExceed at 4000 and _valueElapsed at 0.
                if (_valueElapsed == 0)
                {
                    // The trigger time is taken once per cycle, and Reset clears it.
                    if (!_isTimeOut && !_trigDate.HasValue)
                    {
                        _trigDate = curtime;
                    }

                    _isTimeOut = true;
                    if (_unMaintainedCount != 0)
                    {
                        if (_trigDate.HasValue)
                        {
                            // Seconds since the limit was first seen in this cycle.
                            _timeExceed = DateTimeHelper.DateTimeSubtraction(_trigDate.Value, curtime, TimeUnit.Seconds);
                        }
                    }
                }
            }

            base.Monitor();
        }

        /// <summary>
        /// One row sets the value and the remaining time; no row inserts the module with the
        /// current _value and counts the remaining time from it.
        /// </summary>
        private void UpdateValue()
        {
            string sql = $"Select \"Process_Seconds\" from \"runtime_data2\" where \"Module\"='{_info.Module?.Replace("'", "''")}';";
            var dt = DB.ExecuteDataSet(sql);
            if (dt != null && dt.Tables != null && dt.Tables.Count == 1)
            {
                if (dt.Tables[0].Rows.Count == 1)
                {
                    // Process_Seconds is parsed as a whole number of seconds; more than one row
                    // leaves every figure unchanged.
                    _value = Convert.ToInt64(dt.Tables[0].Rows[0]["Process_Seconds"].ToString());
                    _valueElapsed = _threshold - _value;
                    if (_valueElapsed <= 0)
                    {
                        // The overrun is kept as a positive excess, which Reset clears.
                        _valueExceed = -_valueElapsed;
                        _valueElapsed = 0;
                    }
                }
                else if (dt.Tables[0].Rows.Count == 0)
                {
                    // Quotes in the module are doubled for the SQL literal; _value here is
                    // whatever the previous scan or Reset left.
                    sql =
                        $"INSERT INTO \"runtime_data2\" ( \"Module\", \"Process_Seconds\")VALUES ('{_info.Module?.Replace("'", "''")}',{_value});";
                    DB.ExecuteNonQuery(sql, true);
                    _valueElapsed = _threshold - _value;
                }
            }
        }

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
            // Hands the module to RuntimeDataRecorder.ResetElapseTimePM; the next UpdateValue
            // reads Process_Seconds afresh from runtime_data2.
            RuntimeDataRecorder.ResetElapseTimePM(_info.Module);
            _timeExceed = 0;
            // The full threshold, expressed in seconds, is the time left at the start of a cycle.
            _valueElapsed = DateTimeHelper.SecondsTransform(_threshold, TimeUnit.Seconds);
            _valueExceed = 0;
            _itemCollection.CheckAllItemMaintained(_startDate);
            return base.Reset();
        }
    }
}
