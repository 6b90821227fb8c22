namespace MIDEVO.Framework.RT.EquipmentLibrary.HardwareUnits.Hardware
{
    /// <summary>
    /// The basic functions a temperature sensor shares with the process modules: its channels,
    /// the temperature under which a reading counts as faulty, and whether PM1/PM2 may rely on it
    /// for their interlock.
    /// </summary>
    public class TempBasFunction
    {
        private bool _isPm1Pm2IoForInterlock;

        public TempBasFunction(string name, double minimalTemp, int maxChannels)
        {
            Name = name;
            MinimalTemp = minimalTemp;
            MaxChannels = maxChannels;
        }

        public string Name { get; }

        public double MinimalTemp { get; }

        public int MaxChannels { get; }

        /// <summary>
        /// Holds whether PM1/PM2 take this sensor for their interlock; no IO of the tree is named
        /// for it, so nothing is written.
        /// </summary>
        public void SetPm1Pm2IoForInterlock(bool isForInterlock)
        {
            _isPm1Pm2IoForInterlock = isForInterlock;
        }
    }
}
