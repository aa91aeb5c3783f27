/*
 * Main installer window. It mirrors its layout for right-to-left cultures, enables every command
 * routed through its CanExecute handler, and on close asks for confirmation in a centred dialog,
 * shutting the application down only when that dialog returns true.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using SUPDInstaller.Views;
using log4net;


namespace SUPDInstaller
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            // FlowDirection is set before InitializeComponent so the child elements built from
            // XAML pick up the mirrored direction.
            if (CultureInfo.CurrentCulture.TextInfo.IsRightToLeft)
            { this.FlowDirection = FlowDirection.RightToLeft; }
            
            InitializeComponent();
        }
        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Every command bound to this handler is enabled at all times.
            e.CanExecute = true;
        }

     

        // Close button functionality
        private void CommandBinding_Executed_Close(object sender, ExecutedRoutedEventArgs e)
        {            
            CancelButtonView cancelWindow = new CancelButtonView();

            Window screen = Application.Current.MainWindow;

            var myWidth = cancelWindow.Width;
            var myHeight = cancelWindow.Height;

            // Centres the dialog over the main window: with a 800-wide window at Left 100 and a
            // 400-wide dialog, xOffset = (800-400)/2+100 = 300.
            var xOffset = ((screen.Width - myWidth) / 2) + screen.Left;
            var yOffset = ((screen.Height - myHeight) / 2) + screen.Top;

            cancelWindow.Left = xOffset;
            cancelWindow.Top = yOffset;

            bool? result = cancelWindow.ShowDialog();

            // A null or false result leaves the installer running; only false is logged.
            if (result == true)
            {
                logger.Info("Close Button \nClosing the Installer");
                Application.Current.Shutdown();           
            }
            else if (result == false)
            {
                logger.Info("Selceted 'No' on cancellation window.");               
            }
        }
    }
}
