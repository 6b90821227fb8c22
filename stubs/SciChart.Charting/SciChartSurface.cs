// Stand-in for SciChart's SciChartSurface (WPF chart control): the members
// PocketRawDataChart uses. It draws nothing.
using System.Windows.Controls;
using SciChart.Charting.Visuals.Annotations;
using SciChart.Charting.Visuals.Axes;

namespace SciChart.Charting.Visuals
{
    /// <summary>
    /// A chart: one X axis, its Y axes and the annotations drawn over it.
    /// </summary>
    public class SciChartSurface : Control
    {
        public IAxis XAxis { get; set; }

        public AxisCollection YAxes { get; } = new AxisCollection();

        public AnnotationCollection Annotations { get; } = new AnnotationCollection();
    }
}
