/*
 * Code-behind for a user control that mirrors its layout for right-to-left cultures before loading
 * its XAML content.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace SUPDInstaller.Views
{
    public partial class DetectingPortsView : UserControl
    {
        public DetectingPortsView()
        {
            if (CultureInfo.CurrentCulture.TextInfo.IsRightToLeft)
            {
                this.FlowDirection = FlowDirection.RightToLeft;
            }
            InitializeComponent();
        }
    }
}
