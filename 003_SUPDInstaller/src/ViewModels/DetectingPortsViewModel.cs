using SUPDInstaller.Models;
using SUPDInstaller.Stores;
using SUPDInstaller.Views;
using System.Threading.Tasks;
using System.Windows;

namespace SUPDInstaller.ViewModels
{
    /// <summary>
    /// The wait while the host's ports are read, or while a port is made for a discovered printer.
    /// </summary>
    public class DetectingPortsViewModel : ViewModelBase
    {
        private readonly NavigationStore _navigationStore;

        public DetectingPortsViewModel(NavigationStore navigationStore)
        {
            logger.Info("DetectingPortsViewModel entered.");
            _navigationStore = navigationStore;
        }

        /// <summary>Loads the host's port names into InstallationOptions.PortNames, then shows the manual settings.</summary>
        public async void GetPortsAndContinue()
        {
            PowershellHelperModel model = new PowershellHelperModel();
            await Task.Run(() => model.GetPortNamesFromHelper());
            InstallationOptions.PortNames.Clear();
            foreach (string port in model.PortNames)
                InstallationOptions.PortNames.Add(port);
            _navigationStore.CurrentViewModel = new ManualSettingsViewModel(_navigationStore);
        }

        /// <summary>Makes a TCP port for the printer chosen in discovery, then shows the printer preferences.</summary>
        public async void DisoveryHelper()
        {
            InstallationOptions.Address = InstallationOptions.DiscoverySelectedPrinter;
            InstallationOptions.PortName = InstallationOptions.DiscoverySelectedPrinter;
            InstallationOptions.SelectedInstalltype = InstallationOptions.InstallType.NewPort;
            InstallationOptions.SelectedPortType = InstallationOptions.PortTypes.TCP;
            bool created = await Task.Run(() => new PowershellHelperModel().CreatePortHelper(InstallationOptions.PortTypes.TCP));
            if (created)
            {
                _navigationStore.CurrentViewModel = new PrinterPreferencesViewModel(_navigationStore);
                return;
            }
            _navigationStore.CurrentViewModel = Commands.VMInstances.DIVM;
            UnableToConnectView dialog = new UnableToConnectView();
            Window window = Application.Current.MainWindow;
            dialog.Left = (window.Width - dialog.Width) / 2 + window.Left;
            dialog.Top = (window.Height - dialog.Height) / 2 + window.Top;
            dialog.ShowDialog();
        }
    }
}
