/*
 * Shows a modal confirmation dialog centred over the main window. If the user confirms, the
 * application shuts down; otherwise the answer is only logged.
 */
using IXVEVO.Driver.Tools.Logger;
using SUPDInstaller.Views;
using System.Windows;

namespace SUPDInstaller.Commands
{
    public class CancelCommand : CommandBase
    {
        public override void Execute(object parameter)
        {
            logger.Info("Executing Cancel Command.");
            CancelButtonView dialog = new CancelButtonView();
            Window mainWindow = Application.Current.MainWindow;
            // Calculate the position of the second window
            double dialogWidth = dialog.Width;
            double dialogHeight = dialog.Height;

            // Centres the dialog on the main window. For example, an 800x600 window at (100,50)
            // and a 400x200 dialog give Left (800-400)/2+100 = 300 and Top (600-200)/2+50 = 250.
            double newLeft = (mainWindow.Width - dialogWidth) / 2 + mainWindow.Left;
            double newTop = (mainWindow.Height - dialogHeight) / 2 + mainWindow.Top;

            // Set the position of the second window
            dialog.Left = newLeft;
            dialog.Top = newTop;
            bool? dialogResult = dialog.ShowDialog();
            // ShowDialog blocks until the dialog closes. A null result matches neither branch and
            // is not logged.
            if (dialogResult == true)
            {
                logger.Info("Selceted 'Yes' on cancellation window.\nClosing the Installer");
                //shut down the installer App
                Application.Current.Shutdown();
            }
            else if (dialogResult == false)
            {
                logger.Info("Selceted 'No' on cancellation window.");
            }
        }
    }
}
