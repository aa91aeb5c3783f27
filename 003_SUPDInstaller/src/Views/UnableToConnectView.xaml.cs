using System.Globalization;
using System.Windows;

namespace SUPDInstaller.Views
{
    public partial class UnableToConnectView : Window
    {
        public UnableToConnectView()
        {
            if (CultureInfo.CurrentCulture.TextInfo.IsRightToLeft)
            {
                this.FlowDirection = FlowDirection.RightToLeft;
            }
            InitializeComponent();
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
