/*
 * Builds the three commands of the additional-port screen: adding a port is given the TCP port
 * view model and the navigation store, cancel takes neither, and going back needs only the
 * navigation store.
 */
using SUPDInstaller.Commands;
using SUPDInstaller.Stores;
using System.Windows.Input;

namespace SUPDInstaller.ViewModels
{
    public class AdditionalPortInfoViewModel :ViewModelBase
    {
        public ICommand AddiPortCommand { get; }
        public ICommand CancelCommand { get; }
        public ICommand BackToTCPCommand { get; }
 

        public AdditionalPortInfoViewModel(TCPPortViewModel tcpvm, SUPDInstaller.Stores.NavigationStore navigationStore)
        {
            logger.Info("AdditionalPortInfoViewModel entered.");
            // The TCP port view model is handed on so the add command can act on the port data
            // entered on the previous screen.
            AddiPortCommand = new AddiPortCommand(tcpvm, navigationStore);
            CancelCommand = new CancelCommand();
            BackToTCPCommand = new BackToTCPCommand(navigationStore);
        }
    }
}
