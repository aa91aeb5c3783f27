/*
 * WPF user control that mirrors its layout for right-to-left cultures before loading its markup,
 * and whose cancel button ends the whole application.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace SUPDInstaller.Views
{
    /// <summary>
    /// InstallingPrintDriverView
    /// </summary>
    public partial class InstallingPrintDriverView : UserControl
    {
        public InstallingPrintDriverView()
        {
            // The culture is checked only once, at construction, so a later culture change does
            // not re-mirror this view.
            if (CultureInfo.CurrentCulture.TextInfo.IsRightToLeft)
            {
                this.FlowDirection = FlowDirection.RightToLeft;
            }
            InitializeComponent();
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            // Shuts down the entire application without confirmation, not just this view.
            Application.Current.Shutdown();
        }
    }
}
