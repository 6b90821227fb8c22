/*
 * Holds one gas's queried run and vent totals. Each setter recomputes Volume as their sum, so
 * setting RunVolume to 4 while VentVolume is 1.5 gives a Volume of 5.5.
 */
namespace MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.MfcCalculation
{
    public class DataFlow
    {
        public string Name { get; set; }

        private double _runVolume;
        public double RunVolume
        {
            get => _runVolume;
            set
            {
                _runVolume = value;
                Volume = _runVolume + _ventVolume;
            }
        }

        private double _ventVolume;
        public double VentVolume
        {
            get => _ventVolume;
            set
            {
                _ventVolume = value;
                Volume = _runVolume + _ventVolume;
            }
        }

        public double Volume { get; set; }
    }
}
