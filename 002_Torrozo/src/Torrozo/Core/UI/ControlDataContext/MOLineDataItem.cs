namespace Torrozo.Core.UI.ControlDataContext
{
    /// <summary>
    /// One MO source line as a control shows it: the source's weights and its remaining-weight
    /// alarm. MoRemainedPercentage is a fraction (0.5 is half left).
    /// </summary>
    public class MOLineDataItem
    {
        public string DisplayName { get; set; }

        public double MoTotalWeight { get; set; }

        public double MoUsedWeight { get; set; }

        public double MoRemainedWeight { get; set; }

        public double MoRemainedPercentage { get; set; }

        public bool IsMoRemainedWeightAlarm { get; set; }
    }
}
