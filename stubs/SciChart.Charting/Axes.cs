// Stand-in for SciChart's chart axes (WPF): the members PocketRawDataChart uses; nothing is drawn.
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using SciChart.Data.Model;

namespace SciChart.Charting.Visuals.Axes
{
    /// <summary>
    /// An axis of a chart.
    /// </summary>
    public interface IAxis
    {
        string Id { get; set; }

        IRange VisibleRange { get; set; }
    }

    /// <summary>
    /// The Y axes of a chart.
    /// </summary>
    public class AxisCollection : ObservableCollection<IAxis>
    {
    }

    /// <summary>
    /// An axis of numbers, showing 0 to 10 until a range is set; Arranged is raised after the axis has
    /// been laid out.
    /// </summary>
    public class NumericAxis : Control, IAxis
    {
        public string Id { get; set; }

        public IRange VisibleRange { get; set; } = new DoubleRange(0, 10);

        public event EventHandler Arranged;

        protected override System.Windows.Size ArrangeOverride(System.Windows.Size arrangeBounds)
        {
            System.Windows.Size size = base.ArrangeOverride(arrangeBounds);
            Arranged?.Invoke(this, EventArgs.Empty);
            return size;
        }
    }
}
