/*
 * Draws per-pocket overlays on a SciChart chart, which are divider lines between pockets, centred
 * pocket-number labels and shaded boxes behind occupied wafers, and lets a double-click toggle a
 * wafer between normal and dummy. PocketInfo and SetDummyCommand are bound to the DataContext in
 * the constructor, and because both are registered with AffectsRender a new value invalidates
 * rendering and reruns OnRender. OnRender rebuilds the annotation arrays only when the pocket list
 * differs from the one last drawn, then calls XAxis_Arranged to place them horizontally.
 * TemperatureYAxis_Arranged stretches the hover mask and the boxes over the visible Y range. The
 * mouse handlers map a pixel position to a pocket cell using an equal-width split of the plot.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Torrozo.Core.Equipment.SusceptorDefine;
using Torrozo.Core.UI.ControlDataContext;
using SciChart.Charting.Visuals.Annotations;

namespace Torrozo.Core.UI.Control
{
    /// <summary>
    /// PocketRawDataChart.xaml 的交互逻辑
    /// </summary>
    public partial class PocketRawDataChart
    {
        #region Declaration
        /// <summary>
        /// 基座格檔
        /// </summary>
        private VerticalLineAnnotation[] _pocketLines;
        /// <summary>
        /// 基座编号
        /// </summary>
        private VerticalLineAnnotation[] _pocketNumbers;
        /// <summary>
        /// 背景位置
        /// </summary>
        private BoxAnnotation[] _waferBoxs;
        /// <summary>
        /// 显示的数据
        /// </summary>
        private PocketItem[] _currentPocketInfo;
        /// <summary>
        /// 设置Dummy Wafer的命令
        /// </summary>
        public static readonly DependencyProperty SetDummyCommandProperty =
            DependencyProperty.Register("SetDummyCommand", typeof(ICommand), typeof(PocketRawDataChart),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
        /// <summary>
        /// Dummy设置的泡泡资源
        /// </summary>
        public ICommand SetDummyCommand
        {
            get { return (ICommand)GetValue(SetDummyCommandProperty); }
            set { SetValue(SetDummyCommandProperty, value); }
        }

        /// <summary>
        /// Registered with AffectsRender, so assigning a new array schedules a render pass and
        /// OnRender compares it with the last drawn data.
        /// </summary>
        public static readonly DependencyProperty PocketInfoProperty =
            DependencyProperty.Register("PocketInfo", typeof(PocketItem[]), typeof(PocketRawDataChart),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender));
        /// <summary>
        /// Pocket的资源
        /// </summary>
        public PocketItem[] PocketInfo
        {
            get { return (PocketItem[])GetValue(PocketInfoProperty); }
            set
            {
                SetValue(PocketInfoProperty, value);
            }
        }
        #endregion

        #region Constructor
        public PocketRawDataChart()
        {
            InitializeComponent();
            // Binding paths resolve against the DataContext, so it must expose PocketInfo and
            // SetDummyCommand under these names; while they are null the mouse handlers and
            // OnRender's drawing branch do nothing.
            this.SetBinding(PocketInfoProperty, new Binding("PocketInfo"));
            this.SetBinding(SetDummyCommandProperty, new Binding("SetDummyCommand"));
        }
        #endregion

        #region Function
        /// <summary>
        /// 绘制图形
        /// </summary>
        /// <param name="drawingContext"></param>
        protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // Stays false unless every element matched, so a length difference, a null on either
            // side or a zero-length list all force a rebuild.
            bool isSame = false;
            // Only DisplayIndex, Status and Type are compared; a difference in any other
            // PocketItem member does not trigger a redraw.
            if (PocketInfo != null && _currentPocketInfo != null && _currentPocketInfo.Length == PocketInfo.Length)
            {
                for (int i = 0; i < _currentPocketInfo.Length; i++)
                {
                    if (_currentPocketInfo[i].DisplayIndex != PocketInfo[i].DisplayIndex
                        || _currentPocketInfo[i].Status != PocketInfo[i].Status
                        || _currentPocketInfo[i].Type != PocketInfo[i].Type)
                    {
                        isSame = false;
                        break;
                    }

                    isSame = true;
                }
            }

            // Returning here keeps the existing annotations, so an unchanged pocket list does not
            // churn the chart's annotation collection on every render pass.
            if (isSame)
                return;

            // The old annotations must be removed before the arrays are replaced, because once the
            // fields point at new arrays the old instances can no longer be found for removal.
            if (_pocketLines != null)
            {
                foreach (VerticalLineAnnotation line in _pocketLines)
                    this.sciChart.Annotations.Remove(line);
            }

            if (_pocketNumbers != null)
            {
                foreach (VerticalLineAnnotation numberLine in _pocketNumbers)
                    this.sciChart.Annotations.Remove(numberLine);
            }

            if (_waferBoxs != null)
            {
                foreach (BoxAnnotation waferBox in _waferBoxs)
                    this.sciChart.Annotations.Remove(waferBox);
            }

            if (PocketInfo != null && PocketInfo.Length > 0)
            {
                //绘制格线
                _pocketLines = new VerticalLineAnnotation[PocketInfo.Length - 1];
                // One divider per gap between neighbouring pockets, so 8 pockets give 7 lines;
                // their X and Y are set later in XAxis_Arranged.
                for (int i = 0; i < _pocketLines.Length; i++)
                {
                    _pocketLines[i] = new VerticalLineAnnotation();
                    _pocketLines[i].YAxisId = "TemperatureYAxis";
                    this.sciChart.Annotations.Add(_pocketLines[i]);
                }

                //绘制位置编号
                _pocketNumbers = new VerticalLineAnnotation[PocketInfo.Length];
                // Each label is a vertical line with zero stroke thickness, so only its label
                // showing DisplayIndex is seen.
                for (int i = 0; i < PocketInfo.Length; i++)
                {
                    _pocketNumbers[i] = new VerticalLineAnnotation();
                    _pocketNumbers[i].YAxisId = "TemperatureYAxis";
                    _pocketNumbers[i].ShowLabel = true;
                    _pocketNumbers[i].LabelValue = PocketInfo[i].DisplayIndex;
                    _pocketNumbers[i].StrokeThickness = 0;
                    _pocketNumbers[i].Stroke = new SolidColorBrush(System.Windows.Media.Color.FromRgb(214, 214, 214));
                    this.sciChart.Annotations.Add(_pocketNumbers[i]);
                }

                //绘制Wafer的背景
                _waferBoxs = new BoxAnnotation[PocketInfo.Length];
                // Boxes are created but not added to the chart here; the loop at the end of the
                // method decides which ones enter the annotation collection.
                for (int i = 0; i < PocketInfo.Length; i++)
                {
                    _waferBoxs[i] = new BoxAnnotation();
                    _waferBoxs[i].YAxisId = "TemperatureYAxis";
                    _waferBoxs[i].Visibility = Visibility.Hidden;
                    _waferBoxs[i].Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(85, 85, 85, 85));
                    _waferBoxs[i].BorderBrush = new SolidColorBrush(System.Windows.Media.Color.FromRgb(85, 85, 85));
                    _waferBoxs[i].CornerRadius = new CornerRadius(3);
                    _waferBoxs[i].X1 = 0;
                }
                // Called directly with null arguments so the new annotations get X positions
                // immediately rather than waiting for the next axis arrange; their Y range is set
                // in TemperatureYAxis_Arranged.
                XAxis_Arranged(null, null);
            }
            else
            {
                _pocketLines = null;
                _pocketNumbers = null;
                _waferBoxs = null;
            }

            // When PocketInfo becomes null or empty the old annotations are removed and the arrays
            // are cleared, so the loop below finds no boxes to read.
            _currentPocketInfo = PocketInfo;

            // A box is kept in the chart only for a pocket holding a wafer that is neither Dummy
            // nor Empty; the Contains check avoids adding the same annotation twice.
            if (_waferBoxs != null)
            {
                for (int i = 0; i < _waferBoxs.Length; i++)
                {
                    if (_currentPocketInfo != null
                        && _currentPocketInfo[i].Status != WaferStatus.Dummy
                        && _currentPocketInfo[i].Type != WaferType.Empty)
                    {
                        if (!this.sciChart.Annotations.Contains(_waferBoxs[i]))
                            this.sciChart.Annotations.Add(_waferBoxs[i]);
                    }
                    else
                    {
                        this.sciChart.Annotations.Remove(_waferBoxs[i]);
                    }
                }
            }
        }

        private void sciChart_MouseLeave(object sender, MouseEventArgs e)
        {
            if (DataContext == null)
                return;
            // Setting X1 and X2 to the same value gives the hover mask zero width, which hides it
            // until the next mouse move.
            this.maskAnnotation.X1 = this.maskAnnotation.X2 = 0;
        }

        private void sciChart_MouseMove(object sender, MouseEventArgs e)
        {
            // The cell index here is 1-based: the pixel X minus 40 is divided by the cell width,
            // which is ActualWidth minus 40, 35 and 35 split over the pocket count. For example,
            // ActualWidth 910 and 8 pockets give 100 px cells, so X 255 yields (int)2.15 + 1 = 3.
            if (PocketInfo == null)
                return;
            //计算Mouse当前所在的是第几格
            int index = (int)((e.GetPosition(sciChart).X - 40) / ((sciChart.ActualWidth - 40 - 35 - 35) / PocketInfo.Length)) + 1;

            //根据当前鼠标所在的Index，计算其对应的格的起始位置和结束位置，用作遮罩Annotation的背景。并把遮罩Annotation的Y轴范围设置为与X轴相同的范围
            //Function : 实现选中当前格的背景，且自动填满整个背景区间
            double diff = sciChart.XAxis.VisibleRange.AsDoubleRange().Diff / PocketInfo.Length;
            // The mask covers the hovered cell minus 10% of a cell on each side; with a visible
            // range of 0..80 and 8 pockets, diff is 10 and index 3 gives X1 = 21 and X2 = 29.
            this.maskAnnotation.X1 = sciChart.XAxis.VisibleRange.AsDoubleRange().Min + diff * (index - 1) + diff * 0.1;
            this.maskAnnotation.X2 = sciChart.XAxis.VisibleRange.AsDoubleRange().Min + diff * index - diff * 0.1;
        }

        /// <summary>
        /// 计算格线的Y的轴范围
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TemperatureYAxis_Arranged(object sender, EventArgs e)
        {
            // Without pocket data nothing is drawn, so there is nothing to stretch.
            if (PocketInfo == null)
                return;

            // Only the first Y axis is read; Y1 takes Max and Y2 takes Min, so the mask and every
            // wafer box span the full visible height.
            if (sciChart.YAxes[0].VisibleRange != null)
            {
                this.maskAnnotation.Y1 = sciChart.YAxes[0].VisibleRange.AsDoubleRange().Max;
                this.maskAnnotation.Y2 = sciChart.YAxes[0].VisibleRange.AsDoubleRange().Min;
                if (_waferBoxs != null)
                {
                    for (int i = 0; i < _waferBoxs.Length; i++)
                    {
                        _waferBoxs[i].Y1 = sciChart.YAxes[0].VisibleRange.AsDoubleRange().Max;
                        _waferBoxs[i].Y2 = sciChart.YAxes[0].VisibleRange.AsDoubleRange().Min;
                    }
                }
            }
        }

        /// <summary>
        /// 计算格线、编号和背景的X轴位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void XAxis_Arranged(object sender, EventArgs e)
        {
            if (PocketInfo == null)
                return;

            int pocketCount = PocketInfo.Length;
            // An empty list returns before the division by pocketCount.
            if (pocketCount == 0)
                return;

            // The visible X range is split into equal cells. For example, 0..80 with 8 pockets
            // gives diff 10, dividers at 10, 20 … 70, labels centred at 5, 15 … 75, and boxes
            // inset by 10% at 1..9, 11..19 and so on.
            double diff = sciChart.XAxis.VisibleRange.AsDoubleRange().Diff / pocketCount;
            if (_pocketLines != null)
            {
                for (int i = 0; i < _pocketLines.Length; i++)
                {
                    _pocketLines[i].X1 = sciChart.XAxis.VisibleRange.AsDoubleRange().Min + (i + 1) * diff;
                    _pocketLines[i].X2 = sciChart.XAxis.VisibleRange.AsDoubleRange().Min + (i + 1) * diff;
                    _pocketLines[i].Y1 = sciChart.YAxes[0].VisibleRange.AsDoubleRange().Max;
                    // Divider lines run from the top of the first Y axis down to the value 0, not
                    // to the axis minimum.
                    _pocketLines[i].Y2 = 0;
                }
            }

            if (_pocketNumbers != null)
            {
                //计算格文字的X轴坐标
                for (int i = 0; i < _pocketNumbers.Length; i++)
                {
                    _pocketNumbers[i].X1 = sciChart.XAxis.VisibleRange.AsDoubleRange().Min + diff * i + diff / 2;
                }
            }

            if (_waferBoxs != null)
            {
                double diffBox = sciChart.XAxis.VisibleRange.AsDoubleRange().Diff / pocketCount;
                for (int i = 0; i < _waferBoxs.Length; i++)
                {
                    _waferBoxs[i].X1 = sciChart.XAxis.VisibleRange.AsDoubleRange().Min + diffBox * i + diffBox * 0.1;
                    _waferBoxs[i].X2 = sciChart.XAxis.VisibleRange.AsDoubleRange().Min + diffBox * (i + 1) - diffBox * 0.1;
                }
            }
        }

        private void sciChart_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Without a command, while the control is disabled, or without data, a double-click
            // does nothing.
            if (SetDummyCommand == null)
                return;
            if (!IsEnabled)
                return;
            if (PocketInfo == null)
                return;
            //计算Mouse当前所在的是第几格
            int index = (int)((e.GetPosition(sciChart).X - 40) / ((sciChart.ActualWidth - 40 - 35 - 35) / PocketInfo.Length));
            // Unlike MouseMove, this index is 0-based, so X 255 in the 910 px, 8-pocket example
            // gives 2 and addresses PocketInfo[2]; positions that map outside 0..Length-1 are
            // ignored.
            if (index < 0 || index >= PocketInfo.Length)
                return;
            // An empty pocket has no wafer to toggle, so it neither prompts nor runs the command.
            if (PocketInfo[index].Type == WaferType.Empty)
                return;
            // The prompt names the target state, which is the opposite of the current Status;
            // answering No stops before the command runs.
            if (MessageBox.Show(string.Format("请确认是否将第{0}片设置为{1}？", PocketInfo[index].DisplayIndex, PocketInfo[index].Status == WaferStatus.Dummy ? "正片" : "陪片"), "确认", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.No)
                return;

            // The command receives an object array holding the pocket's Index (not DisplayIndex)
            // and the toggled status: Dummy becomes Normal, and any other status becomes Dummy.
            SetDummyCommand.Execute(new object[] { PocketInfo[index].Index, PocketInfo[index].Status == WaferStatus.Dummy ? WaferStatus.Normal : WaferStatus.Dummy });
        }
        #endregion
    }
}
