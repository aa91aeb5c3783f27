/*
 * Goes back to the TCP port page. It reuses the shared VMInstances.TCPVM, so port data typed
 * earlier stays. When nothing is stored, it creates a new TCPPortViewModel bound to the same
 * navigation store.
 */
using IXVEVO.Driver.Tools.Logger;
using SUPDInstaller.Stores;
using SUPDInstaller.ViewModels;

namespace SUPDInstaller.Commands
{
    public class BackToTCPCommand : CommandBase
    {
        private readonly NavigationStore _navigationStore;
        public BackToTCPCommand(NavigationStore navigationStore)
        {
            logger.Info("BackToTCPCommand entered.");
            _navigationStore = navigationStore;
        }

        public override void Execute(object parameter)
        {
            _navigationStore.CurrentViewModel = VMInstances.TCPVM
                        ?? new TCPPortViewModel(_navigationStore);
        }
    }
}
