/*
 * A WPF dialog that lets the user choose whether a named device should be open or closed and then
 * confirm or cancel. The caller sets DeviceName and IsOpen, and shows the window. When the window
 * is shown, IsOpen is copied to the two check controls. Clicking either check rewrites IsOpen. OK
 * or Cancel records IsSave and closes, so the caller reads IsOpen and IsSave afterwards.
 */
using System;
using System.Windows;

namespace MIDEVO.Framework.UI.Core.Control
{
    /// <summary>
    /// SwitchDialog.xaml 的交互逻辑
    /// </summary>
    public partial class SwitchDialog : Window
    {
        public Action<bool> CommandDelegate;
        private string _deviceName;

        public bool IsOpen { get; set; }

        public bool IsOpenChecked { get; set; }
        public bool IsCloseChecked { get; set; }
        public bool IsSave { get; set; }


        public string DeviceName
        {
            get => _deviceName;
            set
            {
                _deviceName = value;
                // The setter writes straight into the named text control, so it must run after the
                // constructor's InitializeComponent.
                TxtDeviceName.Text = value;
            }
        }

        public SwitchDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Syncing here rather than in the constructor picks up an IsOpen value assigned after
        /// construction but before Show or ShowDialog.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            opencheck.IsChecked = IsOpen;
            closecheck.IsChecked = !IsOpen;
        }

        private void OpenCheck_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                IsOpen = true;
            }
            catch (Exception ex)
            {
                Torrozo.Core.RT.Log.LOG.Error(ex.Message);
            }
        }

        private void CloseCheck_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                IsOpen = false;
            }
            catch (Exception ex)
            {
                Torrozo.Core.RT.Log.LOG.Error(ex.Message);
            }
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Closing from the title bar skips both buttons and leaves IsSave at its previous
            // value.
            IsSave = false;
            this.Close();
        }

        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            IsSave = true;
            this.Close();
        }

    }
}
