/*
 * Notification window whose title, body text and banner background are read and written directly
 * through named XAML elements; the OK button just closes it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Torrozo.Core.UI.Dialog
{
    /// <summary>
    /// NotificationDialogNoDelay.xaml 的交互逻辑
    /// </summary>
    public partial class NotificationDialogNoDelay : Window
    {
        public NotificationDialogNoDelay()
        {
            InitializeComponent();
            // Set after InitializeComponent because the setter writes to topGrid, which exists
            // only once the XAML has loaded; callers can replace the blue afterwards.
            this.BannerColor = Brushes.DodgerBlue;
        }

        private void buttonOK_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// No backing field: the value lives in the _msgTitle element, so reading it returns
        /// whatever text that element currently shows.
        /// </summary>
        public String MessageTitle
        {
            get { return this._msgTitle.Text; }
            set { this._msgTitle.Text = value; }
        }

        public String MessageContent
        {
            get { return this._msgContent.Text; }
            set { this._msgContent.Text = value; }
        }

        public Brush BannerColor
        {
            get { return this.topGrid.Background; }
            set { this.topGrid.Background = value; }
        }
    }
}
