// Stand-in for SciChart's chart annotations (WPF): the members PocketRawDataChart
// sets. They draw nothing.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SciChart.Charting.Visuals.Annotations
{
    /// <summary>
    /// Something drawn over a chart.
    /// </summary>
    public interface IAnnotation
    {
    }

    /// <summary>
    /// The annotations of a chart.
    /// </summary>
    public class AnnotationCollection : ObservableCollection<IAnnotation>
    {
    }

    /// <summary>
    /// An annotation placed by data coordinates X1/Y1 to X2/Y2 against the Y axis named YAxisId.
    /// </summary>
    public abstract class AnnotationBase : Control, IAnnotation
    {
        public IComparable X1 { get; set; }

        public IComparable X2 { get; set; }

        public IComparable Y1 { get; set; }

        public IComparable Y2 { get; set; }

        public string YAxisId { get; set; }
    }

    /// <summary>
    /// A filled box from X1/Y1 to X2/Y2.
    /// </summary>
    public class BoxAnnotation : AnnotationBase
    {
        public CornerRadius CornerRadius { get; set; }
    }

    /// <summary>
    /// A vertical line at X1, with an optional label.
    /// </summary>
    public class VerticalLineAnnotation : AnnotationBase
    {
        public bool ShowLabel { get; set; }

        public object LabelValue { get; set; }

        public double StrokeThickness { get; set; }

        public Brush Stroke { get; set; }
    }
}
