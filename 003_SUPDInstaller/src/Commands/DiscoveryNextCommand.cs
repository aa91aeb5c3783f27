/*
 * Moves to a new DetectingPortsViewModel and then calls its DisoveryHelper. The helper starts only
 * after the page is current. The instance is read back from the store and cast, which relies on
 * the store returning the object just assigned.
 */
using IXVEVO.Driver.Tools.Logger;
using SUPDInstaller.Stores;
using SUPDInstaller.ViewModels;

namespace SUPDInstaller.Commands
{
    public class DiscoveryNextCommand : CommandBase
    {
        private readonly NavigationStore _navigationStore;
        public DiscoveryNextCommand(NavigationStore navigationstore)
        {
            logger.Info("discoveryNextButton entered.");
            _navigationStore = navigationstore;
        }
        public override void Execute(object parameter)
        {
            _navigationStore.CurrentViewModel = new DetectingPortsViewModel(_navigationStore);
            DetectingPortsViewModel view = (DetectingPortsViewModel)_navigationStore.CurrentViewModel;
            view.DisoveryHelper();
        }
    }
}
