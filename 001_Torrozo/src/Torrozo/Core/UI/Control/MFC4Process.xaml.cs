/*
 * Code-behind for a user control whose only own logic reads its DataContext as an
 * MOSourceDataItem, giving null for any other type.
 */
using System.Windows.Controls;
using Torrozo.Core.UI.ControlDataContext;

namespace Torrozo.Core.UI.Control
{
    public partial class MFC4Process : UserControl
    {
        public MFC4Process()
        {
            InitializeComponent();
        }

        private MOSourceDataItem AirFlowMoLineData
        {
            get { return this.DataContext as MOSourceDataItem; }
        }
    }
}
