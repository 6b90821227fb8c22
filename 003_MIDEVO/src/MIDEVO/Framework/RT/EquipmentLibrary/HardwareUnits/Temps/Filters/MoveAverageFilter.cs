/*
 * Averages the readings in the base class's DataBuffer that lie within WindowSize milliseconds of
 * the newest one; WindowSize is read from a setting and updated when the setting changes. Each
 * call dequeues older points from that buffer, so the buffer itself is trimmed to the window. A
 * window of zero or less returns the newest value. On an error the newest value is returned too,
 * and a rising-edge trigger logs only the first failure of a run.
 */
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Util;
using System;
using System.Linq;

namespace MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.Temps.Filters
{
    public class MoveAverageFilter : FilterBase
    {
        private readonly R_TRIG _rTrigFilterError = new();

        public MoveAverageFilter(string module, string filterName, string scBasePath) : base(module, filterName, scBasePath)
        {
        }

        public int WindowSize { get; set; }

        public override bool Initialize(out string reason)
        {
            reason = string.Empty;

            DATA.Subscribe(FilterName + ".WindowSize", () => WindowSize);

            var scName = ScBase + ".WindowSize";
            WindowSize = SC.GetValue<int>(scName, 0);
            SC.RegisterValueChangedCallback(scName, value =>
            {
                if (value is int size)
                    WindowSize = size;
                else
                    LOG.Warning($"{FilterName} Invalid value for MAF WindowSize: {value}. Expected an integer.");
            });

            return true;
        }

        protected override double HandleFilter(double lastTemp)
        {
            // A negative window is stored back as 0, so the published WindowSize shows 0.
            if (WindowSize < 0)
                WindowSize = 0;

            // The buffer must already hold the current reading. An empty buffer throws here,
            // outside the try, so the catch below does not handle it.
            var lastPoint = DataBuffer.LastOrDefault();
            if (lastPoint == null)
                throw new NullReferenceException("Unable to find last temp data in DataBuffer.");

            try
            {
                if (WindowSize <= 0)
                    return lastPoint.Value;

                // TimeStamp is in ticks of 100 ns, so a 500 ms window spans 5,000,000 ticks; a
                // point exactly at the start is kept.
                var startTicks = lastPoint.TimeStamp - TimeSpan.FromMilliseconds(WindowSize).Ticks;
                var result = lastPoint.Value;

                while (DataBuffer.Count > 0 && DataBuffer.Peek().TimeStamp < startTicks)
                    DataBuffer.Dequeue();

                // The average includes the newest point; a NaN or infinite result falls back to
                // the newest value.
                var average = DataBuffer.Average(x => x.Value);
                if (!double.IsNaN(average) && !double.IsInfinity(average))
                    result = average;

                // A successful pass lowers CLK, so the next failure raises Q again and is logged.
                _rTrigFilterError.CLK = false;
                return result;
            }
            catch (Exception ex)
            {
                _rTrigFilterError.CLK = true;
                if (_rTrigFilterError.Q)
                    LOG.Error($"{FilterName} Unable to perform MAF, {ex.Message}.");

                return lastPoint.Value;
            }
        }
    }
}
