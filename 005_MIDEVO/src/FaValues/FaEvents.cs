namespace FaValues
{
    /// <summary>
    /// Names of FA collection events; each value equals its field name.
    /// </summary>
    public static class FaEvents
    {
        public const string CSM_SMNRtoWFH = "CSM_SMNRtoWFH";
        public const string CSM_SMNRtoSMVO = "CSM_SMNRtoSMVO";
        public const string CSM_SMNRtoSMVF = "CSM_SMNRtoSMVF";
        public const string CSM_WFHtoSMVO = "CSM_WFHtoSMVO";
        public const string CSM_WFHtoSMVF = "CSM_WFHtoSMVF";
        public const string LPR_NRtoR = "LPR_NRtoR";
    }
}
