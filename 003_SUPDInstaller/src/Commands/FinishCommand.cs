/*
 * Logs a successful install and shuts the application down. It is always enabled through the base
 * CanExecute.
 */
using IXVEVO.Driver.Tools.Logger;
using System.Windows;

namespace SUPDInstaller.Commands
{
    public class FinishCommand : CommandBase
    {
        public override void Execute(object parameter)
        {
            logger.Info("Successfully Installed the driver.");
            Application.Current.Shutdown();
        }
    }
}
