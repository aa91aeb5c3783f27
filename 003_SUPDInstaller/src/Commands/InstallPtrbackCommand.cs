/*
 * Returns to the printer preferences page, reusing VMInstances.PPVM or creating a new page. It
 * then re-enables the page's controls, undoing the lock that BeginInstallCommand sets while it
 * looks up the queue name.
 */
using IXVEVO.Driver.Tools.Logger;
using SUPDInstaller.Stores;
using SUPDInstaller.ViewModels;

namespace SUPDInstaller.Commands
{
    public class InstallPtrbackCommand : CommandBase
    {
        private readonly NavigationStore _navigationStore;
        public InstallPtrbackCommand(NavigationStore navigationstore)
        {
            logger.Info("InstallPtrbackCommand entered.");
            _navigationStore = navigationstore;
        }

        public override void Execute(object parameter)
        {
            _navigationStore.CurrentViewModel 
                = VMInstances.PPVM?? new PrinterPreferencesViewModel(_navigationStore);
            // Clearing the loading flag stops BeginInstallCommand's CanExecute from returning
            // false on that flag alone.
            VMInstances.PPVM.LoadingVisible = false;
            VMInstances.PPVM.ComboEnabled = true;
            VMInstances.PPVM.TextEnabled = true;
            VMInstances.PPVM.IsButtonEnabled = true;
        }
    }
}
