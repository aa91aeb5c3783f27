/*
 * Modal Yes/No window that mirrors its layout for right-to-left cultures and reports the user's
 * choice through DialogResult, which ShowDialog returns to the caller.
 */
using System.Windows;
using System.Windows.Controls;
using System.Globalization;

namespace SUPDInstaller.Views
{
    public partial class CancelButtonView : Window
    {
        public CancelButtonView()
        {
            if (CultureInfo.CurrentCulture.TextInfo.IsRightToLeft)
            {
                this.FlowDirection = FlowDirection.RightToLeft;
            }
            InitializeComponent();
        }

        private void buttonYes_Click(object sender, RoutedEventArgs e)
        {
            // On a window opened with ShowDialog, setting DialogResult also closes it, so no
            // explicit Close call is made.
            this.DialogResult = true; // Yes button clicked
        }

        private void buttonNo_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false; // No button clicked
        }
    }
}
