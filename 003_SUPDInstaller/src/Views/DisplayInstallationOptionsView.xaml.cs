/*
 * User control whose constructor checks the current culture and switches to right-to-left flow for
 * right-to-left languages, then builds the elements declared in its XAML.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace SUPDInstaller.Views
{
    /// <summary>
    /// Interaction logic for DisplayInstallationOptionsView.xaml
    /// </summary>
    public partial class DisplayInstallationOptionsView : UserControl
    {
        public DisplayInstallationOptionsView()
        {
            if (CultureInfo.CurrentCulture.TextInfo.IsRightToLeft)
            {
                this.FlowDirection = FlowDirection.RightToLeft;
            }
            InitializeComponent();
        }
    }
}
