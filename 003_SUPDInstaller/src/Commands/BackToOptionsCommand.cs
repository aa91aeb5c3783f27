/*
 * Always-enabled command that returns to the installation options page. It reuses VMInstances.IOVM
 * or creates a new page. Before moving, it may preset that page's radio choice to Discovery.
 */
using IXVEVO.Driver.Tools.Logger;
using SUPDInstaller.Stores;
using SUPDInstaller.ViewModels;

namespace SUPDInstaller.Commands
{
    public class BackToOptionsCommand : CommandBase
    {
        private readonly NavigationStore _navigationStore;
        public BackToOptionsCommand(NavigationStore navigationstore)
        {
            logger.Info("BackToOptionsCommand entered.");
            _navigationStore = navigationstore;
        }
        public override bool CanExecute(object parameter)
        {
            return true;
        }
        public override void Execute(object parameter)
        {
            // Both the global ManualsearchButton flag and the discovery view model's own click
            // flag must be true. Only then is the options page's RadioOptions set to Discovery.
            if (Models.InstallationOptions.ManualsearchButton && VMInstances.DIVM.ManualSearchButtonClicked)
            {
                VMInstances.IOVM.RadioOptions = Models.InstallationOptions.MainInstallOptions.Discovery;
            }
           
            _navigationStore.CurrentViewModel = VMInstances.IOVM
                        ?? new InstallationOptionsViewModel(_navigationStore);
        }
    }
}
