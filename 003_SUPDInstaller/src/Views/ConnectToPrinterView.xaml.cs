/*
 * Code-behind for a user control that uses right-to-left flow direction when the current culture's
 * text runs right to left, and then loads its XAML-defined content.
 */
using System.Windows.Controls;
using System.Globalization;
using System.Windows;

namespace SUPDInstaller.Views
{
    public partial class ConnectToPrinterView : UserControl
    {
        public ConnectToPrinterView()
        {
            if (CultureInfo.CurrentCulture.TextInfo.IsRightToLeft)
            {
                this.FlowDirection = FlowDirection.RightToLeft;
            }
            InitializeComponent();
            

        }

        private void buttonFinish_Click(object sender, RoutedEventArgs e)
        {
            

        }

       
    }
}
