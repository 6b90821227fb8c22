/*
 * Keeps the latest raw reading of one temperature sensor and a filtered copy of it. The filtered
 * copy comes from whichever filter the configuration selects: a moving average, a Kalman filter,
 * or none. Initialize publishes the filter type, raw value and filtered value to the data center,
 * reads the selected type from the `{scBase}.FilterType` setting, follows later changes to that
 * setting, and then initializes both filters. Update is then called once per sample and routes the
 * value through the active filter.
 */
using Torrozo.Core.RT.DataCenter;
using Torrozo.Core.RT.Log;
using Torrozo.Core.RT.SCCore;
using MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.Temps.Filters;
using System;

namespace MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.Temps
{
    public sealed class TempDataFilter
    {
        private readonly string _scBase;
        private readonly MoveAverageFilter _mafFilter;
        private readonly KalmanFilter _kalmanFilter;

        /// <summary>
        /// Null when FilterType is None, so Update passes the raw value through as Filtered.
        /// </summary>
        private IFilter _activeFilter = null;
        private FilterTypes _filterType = FilterTypes.None;

        internal double Raw { get; private set; }
        internal double Filtered { get; private set; }

        public TempDataFilter(string module, string sensorName, double pollIntervalMs, double minimalTemp = 600, string scBasePath = "TempSensors")
        {
            Module = module;
            SensorName = sensorName;
            _scBase = scBasePath;
            _mafFilter = new MoveAverageFilter(module, $"{module}.Temp.Filter.{sensorName}.MAF", $"{scBasePath}.Filters.MAF");
            _kalmanFilter = new KalmanFilter(module, $"{module}.Temp.Filter.{sensorName}.Kalman", $"{scBasePath}.Filters.Kalman", pollIntervalMs);
        }

        public string Module { get; }
        public string SensorName { get; }

        public FilterTypes FilterType
        {
            get => _filterType;
            private set
            {
                // The active filter is switched before the type comparison below, so the Reset on
                // a change applies to the newly chosen filter. Selecting MAF while Kalman was
                // active clears the moving-average buffer, while re-selecting the current type
                // leaves its state intact.
                switch (value)
                {
                    case FilterTypes.None:
                        _activeFilter = null;
                        break;
                    case FilterTypes.MAF:
                        _activeFilter = _mafFilter;
                        break;
                    case FilterTypes.Kalman:
                        _activeFilter = _kalmanFilter;
                        break;
                }
                if (_filterType != value)
                {
                    _activeFilter?.Reset();
                }

                _filterType = value;
            }
        }

        public bool Initialize(out string reason)
        {
            reason = "";
            DATA.Subscribe($"{Module}.Temp.Filter.{SensorName}.FilterType", () => (int)FilterType);
            DATA.Subscribe($"{Module}.Temp.Filter.{SensorName}.RAW", () => Raw);
            DATA.Subscribe($"{Module}.Temp.Filter.{SensorName}.Filtered", () => Filtered);

            string scFilterType = $"{_scBase}.FilterType";
            // A missing setting falls back to "None". Any text that does not parse as a
            // FilterTypes name is also mapped to None, with an error logged.
            FilterType = ConvertToFilterType(SC.SafeGetStringValue(scFilterType, "None"));
            SC.RegisterValueChangedCallback(scFilterType, value =>
            {
                if (value is string type)
                    FilterType = ConvertToFilterType(type);
                else
                    LOG.Error($"{SensorName} Invalid value for Filter Type: {value}. Expected an string.");
            });

            bool ret = true;
            if (!_mafFilter.Initialize(out var mafReason))
            {
                LOG.Error($"{SensorName} Move Average Filter initialization failed: {mafReason}");
                ret = false;
            }

            if (!_kalmanFilter.Initialize(out var kalmanReason))
            {
                LOG.Error($"{SensorName} Move Kalman Filter initialization failed: {kalmanReason}");
                ret = false;
            }
            // Both filters are initialized even if the first fails, so each failure gets its own
            // log line before the single summary reason is returned.
            if (!ret)
            {
                reason = $"{SensorName} Filter initialization failed, see log for details";
                return false;
            }

            return true;
        }

        public void Update(double temp)
        {
            Raw = temp;
            // Example: with the moving-average filter active, a reading of 812.4 is stored in Raw
            // and Filtered takes the filter's result. With no active filter, both become 812.4.
            Filtered = _activeFilter?.Update(temp) ?? Raw;
        }

        private FilterTypes ConvertToFilterType(string type)
        {
            // Parsing ignores case, so a setting of "kalman" selects FilterTypes.Kalman.
            if (Enum.TryParse(type, true, out FilterTypes filterType))
                return filterType;

            LOG.Error($"{this} Unable to convert {type} to filter type.");
            return FilterTypes.None;
        }
    }

    /// <summary>
    /// One buffered sample: its value and the UTC time it was created, in ticks of 100 nanoseconds.
    /// </summary>
    public class TempPoint
    {
        public TempPoint(double value)
        {
            Value = value;
            TimeStamp = DateTime.UtcNow.Ticks;
        }

        public double Value { get; }
        public long TimeStamp { get; }
    }
}
