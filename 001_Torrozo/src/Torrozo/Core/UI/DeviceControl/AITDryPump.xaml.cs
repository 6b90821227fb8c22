/*
 * A WPF control that shows a dry pump's state from an AITPumpData object and sends it on and off
 * commands. OnRender rebuilds the whole view from DeviceData on every render pass: the picture,
 * the state text, the sensor panels, the status brushes and the context-menu items. Each
 * dependency property is registered with AffectsRender, so assigning a new value triggers a new
 * pass. Changes made inside the same DeviceData object do not trigger one by themselves. PumpOn
 * and PumpOff send a dotted operation string through the InvokeClient singleton, and only when
 * EnableControl is true.
 */
namespace Torrozo.Core.UI.DeviceControl
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Input;
    using System.Windows.Media.Imaging;

    using MIDEVO.Framework.Common.OperationCenter;
    using Torrozo.Core.Common.DeviceData;
    using Torrozo.Core.Util;

    /// <summary>
    /// Interaction logic for AITDryPump.xaml
    /// </summary>
    public partial class AITDryPump : UserControl
    {
        /// <summary>
        /// The default is one AITPumpData created at registration, so a control with no value of
        /// its own still renders from that instance instead of hitting the null check.
        /// </summary>
        public static readonly DependencyProperty DeviceDataProperty =DependencyProperty.Register("DeviceData", typeof(AITPumpData), typeof(AITDryPump),new FrameworkPropertyMetadata(new AITPumpData(),FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty EnableControlProperty = DependencyProperty.Register("EnableControl", typeof(bool), typeof(AITDryPump), new FrameworkPropertyMetadata(false,FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty IsShowSpeedProperty = DependencyProperty.Register("IsShowSpeed", typeof(bool), typeof(AITDryPump), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Unlike the other flags this one defaults to true, so sensor panels show unless a caller
        /// turns them off.
        /// </summary>
        public static readonly DependencyProperty IsShowSensorProperty = DependencyProperty.Register("IsShowSensor", typeof(bool), typeof(AITDryPump), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender));

        public AITPumpData DeviceData
        {
            get { return (AITPumpData)GetValue(DeviceDataProperty); }
            set { SetValue(DeviceDataProperty, value); }
        }

        public bool EnableControl
        {
            get { return (bool)GetValue(EnableControlProperty); }
            set { SetValue(EnableControlProperty, value); }
        }

        public bool IsShowSpeed
        {
            get { return (bool)GetValue(IsShowSpeedProperty); }
            set { SetValue(IsShowSpeedProperty, value); }
        }

        public bool IsShowSensor
        {
            get { return (bool)GetValue(IsShowSensorProperty); }
            set { SetValue(IsShowSensorProperty, value); }
        }

        /// <summary>
        /// Both status brushes stay DarkGray until the first render with non-null DeviceData
        /// replaces them.
        /// </summary>
        public static readonly DependencyProperty WaterFlowStatusColorProperty = DependencyProperty.Register("WaterFlowStatusColor", typeof(SolidColorBrush), typeof(AITDryPump), new FrameworkPropertyMetadata(Brushes.DarkGray, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty N2PressureStatusColorProperty = DependencyProperty.Register("N2PressureStatusColor", typeof(SolidColorBrush), typeof(AITDryPump), new FrameworkPropertyMetadata(Brushes.DarkGray, FrameworkPropertyMetadataOptions.AffectsRender));

        public SolidColorBrush WaterFlowStatusColor
        {
            get { return (SolidColorBrush)GetValue(WaterFlowStatusColorProperty); }
            set { SetValue(WaterFlowStatusColorProperty, value); }
        }

        public SolidColorBrush N2PressureStatusColor
        {
            get { return (SolidColorBrush)GetValue(N2PressureStatusColorProperty); }
            set { SetValue(N2PressureStatusColorProperty, value); }
        }

        public AITDryPump()
        {
            InitializeComponent();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);

            // With no device data the XAML defaults stay as they are.
            if (DeviceData == null) return;

            // The branches set a precedence of error or overload, then warning, then on, then off.
            // A pump that is both IsOn and IsWarning shows the warning picture and "Warning".
            if (DeviceData.IsError || DeviceData.IsOverLoad)
            {
                imagePicture.Source = new BitmapImage(new Uri(@"pack://application:,,,/MIDEVO.Framework.Common;component/Resources/Pump/DryPump/pump_error.png"));
                txtState.Text = "Error";
            }
            else if (DeviceData.IsWarning)
            {
                imagePicture.Source = new BitmapImage(new Uri(@"pack://application:,,,/MIDEVO.Framework.Common;component/Resources/Pump/DryPump/pump_warning.png"));
                txtState.Text = "Warning";
            }
            else if (DeviceData.IsOn)
            {
                imagePicture.Source = new BitmapImage(new Uri(@"pack://application:,,,/MIDEVO.Framework.Common;component/Resources/Pump/DryPump/pump_on.png"));
                txtState.Text = "ON";
            }
            else
            {
                imagePicture.Source = new BitmapImage(new Uri(@"pack://application:,,,/MIDEVO.Framework.Common;component/Resources/Pump/DryPump/pump_off.png"));
                txtState.Text = "OFF";
            }

            // Each panel needs both its device flag and IsShowSensor. Hidden still reserves the
            // panel's layout space, unlike Collapsed.
            StackPanelN2Pressure.Visibility = DeviceData.IsN2PressureEnable && IsShowSensor ? Visibility.Visible : Visibility.Hidden;
            StackPanelWaterFlow.Visibility = DeviceData.IsWaterFlowEnable && IsShowSensor ? Visibility.Visible : Visibility.Hidden;
            StackPanelDryPump.Visibility = DeviceData.IsDryPumpEnable && IsShowSensor ? Visibility.Visible : Visibility.Hidden;

            // An alarm outranks a warning. Red means alarm, Yellow means warning only, and Lime
            // means neither.
            WaterFlowStatusColor = DeviceData.WaterFlowAlarm ? Brushes.Red : DeviceData.WaterFlowWarning ? Brushes.Yellow : Brushes.Lime;
            N2PressureStatusColor = DeviceData.N2PressureAlarm ? Brushes.Red : DeviceData.N2PressureWarning ? Brushes.Yellow : Brushes.Lime;

            // The speed box is highlighted LimeGreen while the pump has not reached speed, and
            // turns transparent once AtSpeed is true.
            txtSpeed.Background = DeviceData.AtSpeed ? Brushes.Transparent : Brushes.LimeGreen;
            txtTemp.Background = DeviceData.OverTemp ? Brushes.OrangeRed : Brushes.Transparent;

            // The menu is adjusted only when it has exactly two items. Item 0 is enabled only
            // while the pump is off and item 1 only while it is on, matching the On and Off
            // handlers.
            if (imagePicture.ContextMenu != null && imagePicture.ContextMenu.Items.Count == 2)
            {
                ((MenuItem)imagePicture.ContextMenu.Items[0]).IsEnabled = !DeviceData.IsOn;
                ((MenuItem)imagePicture.ContextMenu.Items[1]).IsEnabled = DeviceData.IsOn;
            }
        }

        private void Grid_MouseEnter(object sender, MouseEventArgs e)
        {
            if (DeviceData != null)
            {
                // The first format slot is an empty string, so the tooltip starts with the colon,
                // then the display name, a blank line and the schematic ID.
                string message = string.Format("{0}：{1}\r\n\r\nID：{2} ", "", DeviceData.DisplayName, DeviceData.DeviceSchematicId);
                this.ToolTip = message;
            }
        }

        private void PumpOn(object sender, RoutedEventArgs e)
        {
            // When control is disabled the click is ignored and nothing is sent.
            if (EnableControl)
            {
                // The operation name is the device module, device name and operation joined by
                // dots, in that order.
                Singleton<InvokeClient>.Instance.Service.DoOperation(string.Format("{0}.{1}.{2}", DeviceData.DeviceModule, DeviceData.DeviceName, AITPumpOperation.On));
            }
        }

        private void PumpOff(object sender, RoutedEventArgs e)
        {
            if (EnableControl)
            {
                Singleton<InvokeClient>.Instance.Service.DoOperation(string.Format("{0}.{1}.{2}", DeviceData.DeviceModule, DeviceData.DeviceName, AITPumpOperation.Off));
            }
        }
    }
}
