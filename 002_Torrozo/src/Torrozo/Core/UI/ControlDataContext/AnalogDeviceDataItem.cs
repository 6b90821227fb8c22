namespace Torrozo.Core.UI.ControlDataContext
{
    /// <summary>
    /// One analog device (an MFC) as a control shows it: its reading and whether it warns.
    /// </summary>
    public class AnalogDeviceDataItem
    {
        public string DeviceId { get; set; }

        public string DeviceName { get; set; }

        public double FeedBack { get; set; }

        public bool IsWarning { get; set; }
    }
}
