/*
 * Switches the discovery page to manual search. It records the click, then stops and disposes the
 * BonjourManager. It stores Manual as the installation type, shows a new detecting page and starts
 * GetPortsAndContinue on it.
 */
using IXVEVO.Driver.Tools.Logger;
using SUPDInstaller.Stores;
using SUPDInstaller.ViewModels;

namespace SUPDInstaller.Commands
{
    public class ManualSearchingButton : CommandBase
    {
        private readonly NavigationStore _navigationStore;
        readonly DiscoveryInstalltionViewModel _DiscoveryPortVM;
        public ManualSearchingButton(DiscoveryInstalltionViewModel discoveryInstalltionViewModel, NavigationStore navigationstore)
        {
            logger.Info("ManualSettingsButton entered.");
            _navigationStore = navigationstore;
            // Also publishes the view model as VMInstances.DIVM. BackToOptionsCommand reads its
            // ManualSearchButtonClicked flag from there.
            _DiscoveryPortVM =  VMInstances.DIVM = discoveryInstalltionViewModel;
        }
        public override void Execute(object parameter)
        {
            _DiscoveryPortVM.ManualSearchButtonClicked = true;
            // The search is stopped before Dispose, and this command uses the manager no further.
            _DiscoveryPortVM.BonjourManager.StopSearch();
            _DiscoveryPortVM.BonjourManager.Dispose();
            //Navigate to DetectingPortsViewModel
            Models.InstallationOptions.ManualsearchButton = true;
            // Together with ManualsearchButton, this value shapes later back navigation. For
            // example, BackToOptionsCommand resets the options page to Discovery when both click
            // flags are set.
            Models.InstallationOptions.InstallationType = Models.InstallationOptions.MainInstallOptions.Manual;
            _navigationStore.CurrentViewModel = new DetectingPortsViewModel(_navigationStore);
            DetectingPortsViewModel view = (DetectingPortsViewModel)_navigationStore.CurrentViewModel;
            view.GetPortsAndContinue();
        }
    }
}
