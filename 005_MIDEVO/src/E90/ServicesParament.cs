/*
 * Declares two small enums whose members take the default values 0 and 1.
 */
namespace E90
{
    using System.ComponentModel;

    [System.ComponentModel.Description("Acknowledge of request.")]
    public enum STAcknowledge
    {
        STAcknowledge1,
        STAcknowledge2
    }

    [Description("Return information for a service.")]
    public enum STStatus
    {
        STAcknowledge,
        Status
    }
}
