/*
 * Always-enabled back command of the discovery page. It marks the discovery view model as left
 * through its back button, then returns to the installation options page. It reuses
 * VMInstances.IOVM or makes a new one.
 */
using IXVEVO.Driver.Tools.Logger;
using SUPDInstaller.Stores;
using SUPDInstaller.ViewModels;

namespace SUPDInstaller.Commands
{
    public class DiscoveryBackCommand : CommandBase
    {
        private readonly NavigationStore _navigationStore;
        readonly DiscoveryInstalltionViewModel _DiscoveryPortVM;
        public DiscoveryBackCommand(DiscoveryInstalltionViewModel DiscoveryPortVM,NavigationStore navigationstore)
        {
            logger.Info("DiscoveryBackCommand entered.");
            _navigationStore = navigationstore;
            _DiscoveryPortVM = DiscoveryPortVM;
        }
        public override bool CanExecute(object parameter)
        {
            return true;
        }
        public override void Execute(object parameter)
        {
            // The flag is set before navigating, so it is already true when the options page
            // becomes current.
            _DiscoveryPortVM.DiscoveryBackButtonClicked = true;
            //Navigate to InstallOptionsViewModel
            _navigationStore.CurrentViewModel = VMInstances.IOVM
                        ?? new InstallationOptionsViewModel(_navigationStore);
        }
    }
 }
