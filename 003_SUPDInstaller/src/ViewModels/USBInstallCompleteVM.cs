/*
 * Final page after USB driver staging; it offers only a FinishCommand and does not keep the
 * navigation store it receives.
 */
using SUPDInstaller.Commands;
using SUPDInstaller.Stores;
using System.Windows.Input;

namespace SUPDInstaller.ViewModels
{
    public class USBInstallCompleteVM : ViewModelBase
    {
        public ICommand FinishCommand { get; }
        public USBInstallCompleteVM(NavigationStore navigationStore)
        {
            logger.Info("USBInstallCompleteVM entered.");
            FinishCommand = new FinishCommand();
        }
    }
}
