/*
 * Moves to the installing page, creating a fresh InstallingPrintDriverViewModel on each run. No
 * state from an earlier installing page carries over. The command stays enabled through the base
 * CanExecute.
 */
using IXVEVO.Driver.Tools.Logger;
using SUPDInstaller.Stores;
using SUPDInstaller.ViewModels;

namespace SUPDInstaller.Commands
{
    public class InstallCommand : CommandBase
    {
        private readonly NavigationStore _navigationStore;

        public InstallCommand(NavigationStore navigationstore)
        {
            logger.Info("InstallCommand entered.");
            _navigationStore = navigationstore;
        }
        public override void Execute(object parameter)
        {
            // Navigate to the installing page
            _navigationStore.CurrentViewModel = new InstallingPrintDriverViewModel(_navigationStore);
        }
    }
}
