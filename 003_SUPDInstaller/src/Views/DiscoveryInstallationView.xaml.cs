/*
 * Code-behind for the discovery view: right-to-left cultures flip the control's FlowDirection
 * before its XAML content is loaded.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace SUPDInstaller.Views
{
    public partial class DiscoveryInstallationView : UserControl
    {
        public DiscoveryInstallationView()
        {
            if (CultureInfo.CurrentCulture.TextInfo.IsRightToLeft)
            {
                this.FlowDirection = FlowDirection.RightToLeft;
            }
            InitializeComponent();
        }
    }
}
