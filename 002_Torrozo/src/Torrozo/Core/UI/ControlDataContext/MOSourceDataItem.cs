namespace Torrozo.Core.UI.ControlDataContext
{
    /// <summary>
    /// The data context of the MO controls: the source's line.
    /// </summary>
    public class MOSourceDataItem
    {
        public MOLineDataItem LineData { get; set; }
    }
}
