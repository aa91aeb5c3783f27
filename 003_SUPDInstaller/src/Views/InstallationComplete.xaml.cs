/*
 * Final installer screen that mirrors itself for right-to-left cultures and ends the program when
 * its finish button is clicked.
 */
using System.Windows;
using System.Windows.Controls;
using System.Globalization;

namespace SUPDInstaller.Views
{
    public partial class InstallationComplete : UserControl
    {
        public InstallationComplete()
        {
            if (CultureInfo.CurrentCulture.TextInfo.IsRightToLeft)
            {
                this.FlowDirection = FlowDirection.RightToLeft;
            }
            InitializeComponent();
        }

        /// <summary>
        /// Shutdown ends the entire WPF application, not just this view.
        /// </summary>
        private void buttonFinish_Click(object sender, RoutedEventArgs e)
        {
            // Exit the installer
            Application.Current.Shutdown();
        }
    }
}
