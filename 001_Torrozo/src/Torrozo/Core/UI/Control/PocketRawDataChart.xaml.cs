/*
 * Adds an EnableTemperature switch to the chart control as a bool dependency property that
 * defaults to false, so it can be set in XAML, styled or bound.
 */
using System.Windows;
using System.Windows.Controls;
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
        /// The registered name "EnableTemperature" must match the wrapper property for bindings and
        /// XAML to reach the stored value.
        /// </summary>
        public static readonly DependencyProperty EnableTemperatureProperty =
            DependencyProperty.Register("EnableTemperature", typeof(bool), typeof(PocketRawDataChart), new PropertyMetadata(false));

        /// <summary>
        /// 读取温度的开关
        /// </summary>
        public bool EnableTemperature
        {
            get { return (bool)GetValue(EnableTemperatureProperty); }
            // Only SetValue runs here; bindings and styles write through the dependency property
            // directly, so logic added to this setter would be skipped for them.
            set
            {
                SetValue(EnableTemperatureProperty, value);
            }
        }
        #endregion
    }
}
