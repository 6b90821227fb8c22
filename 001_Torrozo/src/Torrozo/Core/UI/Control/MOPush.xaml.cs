/*
 * Code-behind for a user control carrying a bindable manual-mode flag. Hovering dims RecMOSource
 * and builds a weight tooltip from the MOLineDataItem in its MOSourceDataItem DataContext.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using Torrozo.Core.UI.ControlDataContext;
using System.Windows.Media.Effects;

namespace Torrozo.Core.UI.Control
{
    public partial class MOPush : UserControl
    {
        /// <summary>
        /// Registered as IsManualModeValve2 to match the wrapper property; it defaults to true, and
        /// a change re-renders the control.
        /// </summary>
        public static readonly DependencyProperty IsManualModeProperty =
            DependencyProperty.Register("IsManualModeValve2", typeof(bool), typeof(MOPush),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Null when DataContext is not an MOSourceDataItem or its LineData is null.
        /// </summary>
        private MOLineDataItem MoLineData
        {
            get
            {
                MOSourceDataItem sourceData = this.DataContext as MOSourceDataItem;
                return sourceData == null ? null : sourceData.LineData;
            }
        }

        public MOPush()
        {
            InitializeComponent();
        }

        public bool IsManualModeValve2
        {
            get { return (bool)GetValue(IsManualModeProperty); }
            set { SetValue(IsManualModeProperty, value); }

        }

        private void RecMOSource_MouseEnter(object sender, MouseEventArgs e)
        {
            RecMOSource.Opacity = 0.5;

            // The tooltip is only rebuilt when line data exists; otherwise the previous text
            // stays.
            if (MoLineData != null)
            {
                // Weights use two decimals in grams; the ratio 0.125 is shown as 12.5%; the last
                // line reads 报警 when the remaining-weight alarm is set, else 正常.
                string newTollTip = string.Format("{0}\n\n原始重量：{1}克\n已使用量：{2}克\n剩余重量：{3}克\n剩余比例：{4}\n余量状态：{5}",
                    MoLineData.DisplayName,
                    MoLineData.MoTotalWeight.ToString("F2"),
                    MoLineData.MoUsedWeight.ToString("F2"),
                    MoLineData.MoRemainedWeight.ToString("F2"),
                    (MoLineData.MoRemainedPercentage * 100).ToString("F1") + "%",
                    MoLineData.IsMoRemainedWeightAlarm ? ("报警") : ("正常"));

                this.ToolTip = newTollTip;
            }

        }

        /// <summary>
        /// Opacity returns to 1; the tooltip is not cleared.
        /// </summary>
        private void RecMOSource_MouseLeave(object sender, MouseEventArgs e)
        {
            RecMOSource.Opacity = 1;
        }
    }
}
