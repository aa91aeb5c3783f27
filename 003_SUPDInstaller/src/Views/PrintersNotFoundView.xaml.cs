using System.Globalization;
using System.Windows;
using SUPDInstaller.ViewModels;

namespace SUPDInstaller.Views
{
    public partial class PrintersNotFoundView : Window
    {
        public PrintersNotFoundView(DiscoveryInstalltionViewModel discoveryViewModel)
        {
            if (CultureInfo.CurrentCulture.TextInfo.IsRightToLeft)
            {
                this.FlowDirection = FlowDirection.RightToLeft;
            }
            InitializeComponent();
            DataContext = discoveryViewModel;
        }

        /// <summary>
        /// Closes the dialog; a button's command, where it has one, has run first.
        /// </summary>
        private void buttonClose_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
