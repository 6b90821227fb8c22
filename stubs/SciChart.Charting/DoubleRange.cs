// Stand-in for SciChart's range types (SciChart.Data): the members
// PocketRawDataChart uses.
namespace SciChart.Data.Model
{
    /// <summary>
    /// A visible range of an axis.
    /// </summary>
    public interface IRange
    {
        DoubleRange AsDoubleRange();
    }

    /// <summary>
    /// A range of doubles from Min to Max.
    /// </summary>
    public class DoubleRange : IRange
    {
        public DoubleRange(double min, double max)
        {
            Min = min;
            Max = max;
        }

        public double Min { get; set; }

        public double Max { get; set; }

        /// <summary>
        /// Max - Min.
        /// </summary>
        public double Diff => Max - Min;

        public DoubleRange AsDoubleRange()
        {
            return this;
        }
    }
}
