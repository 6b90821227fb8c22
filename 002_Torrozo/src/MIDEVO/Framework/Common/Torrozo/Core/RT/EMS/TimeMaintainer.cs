/*
 * Keeps a maintenance plan's counts in seconds and converts them into the info's display unit
 * before each base monitoring pass.
 */
using System;

namespace MIDEVO.Framework.Common.Torrozo.Core.RT.EMS
{
    /// <summary>
    /// A plan counted in seconds: its values are shown in the plan's time unit.
    /// </summary>
    public class TimeMaintainer : Maintainer
    {
        public TimeMaintainer()
        {
        }

        public TimeMaintainer(MaintainerItemCollection item, string name, string module, int index, string description,
            bool enabled, DateTime startdate, double threshold, TimeUnit timeunit)
            : base(item, name, module, index, description, enabled, startdate, threshold, timeunit)
        {
        }

        public TimeMaintainer(MaintainerItemCollection item, MaintainerInfo info, DateTime startdate, double threshold)
            : base(item, info, startdate, threshold)
        {
        }

        public override void Monitor()
        {
            // UpdateInfo runs first, so the info is already converted when base.Monitor runs.
            UpdateInfo();
            base.Monitor();
        }

        public override void UpdateInfo()
        {
            // Only the info copies are converted, and the seconds fields keep their values: 7200
            // seconds shows as 2 with Hours.
            _info.Value = DateTimeHelper.SecondsTransform(_value, _info.TimeDisplayUnit);
            _info.Threshold = DateTimeHelper.SecondsTransform(_threshold, _info.TimeDisplayUnit);
            _info.ValueExceed = DateTimeHelper.SecondsTransform(_valueExceed, _info.TimeDisplayUnit);
            _info.ValueElapsed = DateTimeHelper.SecondsTransform(_valueElapsed, _info.TimeDisplayUnit);
            base.UpdateInfo();
        }
    }
}
