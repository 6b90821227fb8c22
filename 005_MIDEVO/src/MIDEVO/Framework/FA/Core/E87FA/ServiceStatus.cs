namespace MIDEVO.Framework.FA.Core.E87FA
{
    using System.ComponentModel;

    /// <summary>
    /// Manditory.The desired transfer service status of the specified list of load ports.
    /// </summary>
    [Description("The desired transfer service status of the specified list of load ports.")]
    public enum ServiceStatus
    {
        /// <summary>
        /// In Service. Manditory. The desired transfer service status of the specified list of load ports.
        /// </summary>
        IN_SERVICE = 0,

        /// <summary>
        /// Out of Service.Manditory. The desired transfer service status of the specified list of load ports.
        /// </summary>
        OUT_OF_SERVICE = 1
    }
}
