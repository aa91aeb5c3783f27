/*
 * Back command of the printer preferences page, which chooses its target from the shared
 * InstallationOptions. An existing-port install goes to a new manual settings page. Otherwise it
 * goes to the page of the selected port type, reusing a stored instance when one exists.
 */
using IXVEVO.Driver.Tools.Logger;
using SUPDInstaller.Models;
using SUPDInstaller.Stores;
using SUPDInstaller.ViewModels;

namespace SUPDInstaller.Commands
{
    public class PrintPreferencesBackCommand : CommandBase
    {
        private readonly NavigationStore _navigationStore;
        public PrintPreferencesBackCommand(NavigationStore navigationstore)
        {
            logger.Info("PrintPreferencesBackCommand entered.");
            _navigationStore = navigationstore;
        }

        public override void Execute(object parameter)
        {
            //check the selected Options for applying the back to respective page
            if (InstallationOptions.SelectedInstalltype == InstallationOptions.InstallType.ExistingPort)
                _navigationStore.CurrentViewModel = new ManualSettingsViewModel(_navigationStore);
            else
            {
                // The port type checks are separate ifs, and SelectedPortType holds one value, so
                // at most one of them matches. Each reuses its stored view model or creates one.
                if (InstallationOptions.SelectedPortType == InstallationOptions.PortTypes.Local)
                {
                    _navigationStore.CurrentViewModel = VMInstances.LocalPortVM
                        ?? new LocalPortViewModel(_navigationStore);
                }
                if (InstallationOptions.SelectedPortType == InstallationOptions.PortTypes.TCP)
                {
                    _navigationStore.CurrentViewModel = VMInstances.TCPVM
                        ?? new TCPPortViewModel(_navigationStore);
                }
                if (InstallationOptions.SelectedPortType == InstallationOptions.PortTypes.WSD)
                {
                    _navigationStore.CurrentViewModel = VMInstances.WSDVM
                        ?? new WSDPortViewModel(_navigationStore);
                }
                // Checked last, so the Discovery installation type overrides the port type choice.
                // For example, Discovery with PortTypes.TCP first assigns the TCP page, then
                // replaces it with the discovery page.
                if (InstallationOptions.InstallationType == InstallationOptions.MainInstallOptions.Discovery)
                {
                    _navigationStore.CurrentViewModel = VMInstances.DIVM
                        ?? new DiscoveryInstalltionViewModel(_navigationStore);                }
            }
        }
    }
}
