namespace Torrozo.Core.RT.Device
{
    /// <summary>
    /// Linear mapping between a logical range (e.g. 0..full scale) and a physical range (e.g. the
    /// analog signal's 0..10 V counts), without clamping.
    /// </summary>
    public static class Converter
    {
        /// <summary>
        /// E.g. logical 50 of 0..100 is physical 16000 of 0..32000. An empty logical range gives
        /// the physical minimum.
        /// </summary>
        public static double Logic2Phy(double logic, double logicMin, double logicMax, double phyMin, double phyMax)
        {
            if (logicMax == logicMin)
                return phyMin;
            return phyMin + (logic - logicMin) * (phyMax - phyMin) / (logicMax - logicMin);
        }

        /// <summary>
        /// E.g. physical 16000 of 0..32000 is logical 50 of 0..100. An empty physical range gives
        /// the logical minimum.
        /// </summary>
        public static double Phy2Logic(double physical, double logicMin, double logicMax, double phyMin, double phyMax)
        {
            if (phyMax == phyMin)
                return logicMin;
            return logicMin + (physical - phyMin) * (logicMax - logicMin) / (phyMax - phyMin);
        }
    }
}
