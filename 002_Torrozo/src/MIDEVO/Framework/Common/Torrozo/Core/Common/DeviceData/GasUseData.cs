/*
 * Records gas use for a named item; Volume tracks the sum of run and vent volumes and is
 * recomputed whenever either part is set.
 */
namespace MIDEVO.Framework.Common.Torrozo.Core.Common.DeviceData
{
    public class GasUseData
    {
        private double _runVolume;
        private double _ventVolume;
        public string Name { get; set; }
        public double RunVolume
        {
            get { return _runVolume; }
            set
            {
                _runVolume = value;
                // Example: setting RunVolume to 3.5 while VentVolume is 1.5 makes Volume 5.
                Volume = _runVolume + _ventVolume;
            }
        }

        public double VentVolume
        {
            get { return _ventVolume; }
            set
            {
                _ventVolume = value;
                Volume = _runVolume + _ventVolume;
            }
        }

        /// <summary>
        /// A value assigned here directly stays only until RunVolume or VentVolume is next set.
        /// </summary>
        public double Volume { get; set; }

    }
}
