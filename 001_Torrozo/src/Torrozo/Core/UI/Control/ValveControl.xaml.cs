/*
 * A WPF user control that shows a valve as an open or closed image and lets the user switch it.
 * OnRender picks the image from IsOpen. A right click opens a context menu whose open and close
 * items are enabled only when EnableServiceControl is true. A left click opens a SwitchDialog next
 * to the cursor. Every switch sets IsOpen locally and sends the "<UniqueName>.GVTurnValve"
 * operation with the new state through the InvokeClient service. Both mouse handlers do nothing
 * until a caller sets IsEnableMouseRight to true, because the constructor turns it off.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Torrozo.Core.Common.DeviceData;
using Torrozo.Core.Util;
using MIDEVO.Framework.Common.OperationCenter;
using Torrozo.Core.RT.SCCore;
using Torrozo.Core.Common;
using MIDEVO.Framework.UI.Core.Control;

namespace Torrozo.Core.UI.Control
{
    /// <summary>
    /// ValveControl.xaml 的交互逻辑
    /// </summary>
    public partial class ValveControl : UserControl
    {
        /// <summary>
        /// Holds the SwitchDialog from the latest left click; each click replaces it.
        /// </summary>
        private SwitchDialog dialog;

        public ValveControl()
        {
            InitializeComponent();
            // Both the left and right click handlers return at once while this is false.
            IsEnableMouseRight = false;
        }

        #region DependencyProperty

        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(ValveControl), new FrameworkPropertyMetadata(default(ICommand), FrameworkPropertyMetadataOptions.AffectsRender));
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// Used as the Owner of the switch dialog.
        /// </summary>
        public Window AITGasOwner { get; set; }
        /// <summary>
        /// Only read as the dialog's starting state when EnableServiceControl is false.
        /// </summary>
        public bool IsVirtualSwitchOpen { get; set; }

        public static readonly DependencyProperty IsEnableMouseRightProperty =
          DependencyProperty.Register("IsEnableMouseRight", typeof(bool), typeof(ValveControl), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
        public bool IsEnableMouseRight
        {
            get { return (bool)GetValue(IsEnableMouseRightProperty); }
            set { SetValue(IsEnableMouseRightProperty, value); }
        }

        /// <summary>
        /// AffectsRender makes every change run OnRender again, which swaps the valve images.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty =
          DependencyProperty.Register("IsOpen", typeof(bool), typeof(ValveControl), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        /// <summary>
        /// When false, the menu items are disabled and a saved dialog choice sends nothing.
        /// </summary>
        public static readonly DependencyProperty EnableServiceControlProperty =
          DependencyProperty.Register("EnableServiceControl", typeof(bool), typeof(ValveControl), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));
        public bool EnableServiceControl
        {
            get { return (bool)GetValue(EnableServiceControlProperty); }
            set { SetValue(EnableServiceControlProperty, value); }
        }

        /// <summary>
        /// In WPF the metadata default is one AITValveData instance, shared by every control that
        /// never sets DeviceData.
        /// </summary>
        public static readonly DependencyProperty DeviceDataProperty =
          DependencyProperty.Register("DeviceData", typeof(AITValveData), typeof(ValveControl), new FrameworkPropertyMetadata(new AITValveData(), FrameworkPropertyMetadataOptions.AffectsRender));
        public AITValveData DeviceData
        {
            get
            {
                return (AITValveData)GetValue(DeviceDataProperty);
            }
            set
            {
                SetValue(DeviceDataProperty, value);
            }
        }

        private int _rotationAngle;
        /// <summary>
        /// A plain property rather than a dependency property, so it cannot be bound; the setter
        /// writes straight into the canvasRotate transform.
        /// </summary>
        public int RotationAngle
        {
            get => _rotationAngle;
            set
            {
                _rotationAngle = value;
                canvasRotate.Angle = _rotationAngle;
            }
        }
        #endregion

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // Hidden, unlike Collapsed, keeps each image's layout space, so the control's size
            // stays the same.
            if (IsOpen)
            {
                imgClose.Visibility = Visibility.Hidden;
                imgOpen.Visibility = Visibility.Visible;
            }
            else
            {
                imgClose.Visibility = Visibility.Visible;
                imgOpen.Visibility = Visibility.Hidden;
            }
        }

        private void TurnOnValve(object sender, RoutedEventArgs e)
        {
            if (this.EnableServiceControl)
            {
                // IsOpen is set before the call, so the image changes whatever the service does
                // with the request.
                this.IsOpen = true;
                // For a UniqueName of "V1", this sends "V1.GVTurnValve" with true.
                Singleton<InvokeClient>.Instance.Service.DoOperation(""+DeviceData.UniqueName + ".GVTurnValve", true);
                this.UpdateLayout();
            }
        }

        private void TurnOffValve(object sender, RoutedEventArgs e)
        {
            // There is no EnableServiceControl check here; the close item that calls this is
            // disabled when service control is off.
            IsOpen = false;
            Singleton<InvokeClient>.Instance.Service.DoOperation("" + DeviceData.UniqueName + ".GVTurnValve", false);
            this.UpdateLayout();
        }

        private void ShowDisabledValveMenu()
        {
            // The guard checks DeviceName, but the header shows DisplayName.
            if (DeviceData == null || string.IsNullOrEmpty(DeviceData.DeviceName))
            {
                return;
            }
            var mouseClickMenu = new ContextMenu();
            MenuItem item = new MenuItem();
            // The leading underscore makes the name's first character the header's access key.
            item.Header = "_" + DeviceData.DisplayName;
            item.Background = Brushes.Gray;
            item.Foreground = Brushes.White;
            item.IsEnabled = false;
            mouseClickMenu.Items.Add(item);
            // Both actions are added disabled, so this menu only shows the name.
            addOpenMenu(mouseClickMenu, item, false);
            addCloseMenu(mouseClickMenu, item, false);
            mouseClickMenu.IsOpen = true;
        }

        private void ShowValveMenu()
        {
            if (this.DeviceData == null || string.IsNullOrEmpty(DeviceData.DeviceName))
            {
                return;
            }
            var mouseClickMenu = new ContextMenu();

            MenuItem item = new MenuItem();
            item.Header = "_" + DeviceData.DeviceName;
            item.Background = Brushes.Gray;
            item.Foreground = Brushes.White;
            item.IsEnabled = false;
            mouseClickMenu.Items.Add(item);
            // This menu lists Close before Open, the reverse of the disabled menu.
            addCloseMenu(mouseClickMenu, item, true);
            addOpenMenu(mouseClickMenu, item, true);
            mouseClickMenu.IsOpen = true;
        }

        private void addOpenMenu(ContextMenu mouseClickMenu, MenuItem item, bool isEnable)
        {
            // The item argument is replaced here, so the header item passed in is left unchanged.
            item = new MenuItem();
            item.Header = "打开 (_O)";
            item.Click += TurnOnValve;
            // Copies the control's Tag so the menu item carries the same Tag.
            item.Tag = this.Tag;
            item.IsEnabled = isEnable;
            mouseClickMenu.Items.Add(item);
        }

        private void addCloseMenu(ContextMenu mouseClickMenu, MenuItem item, bool isEnable)
        {
            item = new MenuItem();
            item.Header = "关闭 (_C)";
            item.Tag = this.Tag;
            item.Click += TurnOffValve;
            item.IsEnabled = isEnable;
            mouseClickMenu.Items.Add(item);
        }

        private void canvas_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!IsEnableMouseRight)
                return;
            if (this.EnableServiceControl)
            {
                ShowValveMenu();
            }
            else
            {
                ShowDisabledValveMenu();
            }
        }

        private void canvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!IsEnableMouseRight)
                return;
            if (this.DeviceData == null || string.IsNullOrEmpty(DeviceData.DeviceName))
                return;
            dialog = new SwitchDialog();
            // The dialog starts from the real state with service control and from the virtual
            // state without it.
            dialog.IsOpen = this.EnableServiceControl ? IsOpen : IsVirtualSwitchOpen;
            dialog.Owner = this.AITGasOwner;
            dialog.Topmost = true;
            // For example, "Valve12" becomes "Valve Name: 12"; every "Valve" in the name is
            // removed.
            dialog.DeviceName = "Valve Name: " + this.DeviceData.DeviceName.Replace("Valve", "");
            // The WinForms MousePosition gives the cursor's position on the screen, not inside the
            // control.
            System.Drawing.Point MousePosition = System.Windows.Forms.Control.MousePosition;
            double screenWidth = System.Windows.SystemParameters.WorkArea.Width;
            double screenHeight = System.Windows.SystemParameters.WorkArea.Height;
            // Example: with Y 900, control height 30 and dialog height 200, 900+30+15+200 = 1145
            // is not below a 1040 work area, so Top = 900-200-15 = 685, above the cursor.
            if (MousePosition.Y + this.ActualHeight + 15 + dialog.Height < screenHeight)
            {
                dialog.Top = MousePosition.Y + dialog.ActualHeight + 15;
            }
            else
            {
                dialog.Top = MousePosition.Y - dialog.Height - 15;
            }

            // Example: with X 1800, dialog width 300 and a 1920 work area, 2100 does not fit, so
            // Left = 1800-(300-40) = 1540 for a control 40 wide.
            if (MousePosition.X + dialog.Width < screenWidth)
            {
                dialog.Left = MousePosition.X;
            }
            else
            {
                dialog.Left = MousePosition.X - (dialog.Width - this.ActualWidth);
            }
            // ShowDialog blocks until the dialog closes, so IsSave and IsOpen are final when read
            // below.
            dialog.ShowDialog();
            if (dialog.IsSave)
            {
                // Without service control, a saved choice changes neither IsOpen nor
                // IsVirtualSwitchOpen.
                if (this.EnableServiceControl)
                {
                    this.IsOpen = dialog.IsOpen;
                    Singleton<InvokeClient>.Instance.Service.DoOperation(""+DeviceData.UniqueName + ".GVTurnValve", dialog.IsOpen);
                }
            }
        }

    }
}
