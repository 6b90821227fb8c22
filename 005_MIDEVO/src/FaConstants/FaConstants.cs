namespace FaConstants
{
    /// <summary>
    /// Names of the data values reported with FA events; the same names as FACore.DVIDName.
    /// </summary>
    public static class FaEventParams
    {
        public const string CarrierID = "CarrierID";
        public const string PortID = "PortID";
        public const string LoadPortReservationState = "LoadPortReservationState";
        public const string SlotMap = "SlotMap";
        public const string SlotMapStatus = "SlotMapStatus";
    }

    /// <summary>
    /// Module names FA posts its events and logs under.
    /// </summary>
    public static class FaModules
    {
        public const string E87 = "E87";
    }
}
