/*
 * Code-behind for the installation options view, which switches to right-to-left layout before
 * InitializeComponent when the current culture needs it.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace SUPDInstaller.Views
{
    public partial class InstallationOptionsView : UserControl
    {
        public InstallationOptionsView()
        {
            if (CultureInfo.CurrentCulture.TextInfo.IsRightToLeft)
            {
                this.FlowDirection = FlowDirection.RightToLeft;
            }
            InitializeComponent();
        }
    }
}
