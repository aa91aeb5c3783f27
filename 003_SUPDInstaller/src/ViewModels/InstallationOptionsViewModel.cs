/*
 * Keeps the wizard's main installation choice (discovery, manual or USB) in the shared
 * InstallationOptions, and wires the Next, Back and Cancel commands for that page.
 */
using SUPDInstaller.Commands;
using SUPDInstaller.Models;
using SUPDInstaller.Stores;
using System.Windows.Input;

namespace SUPDInstaller.ViewModels
{
    /// <summary>
    /// The choice of installation: discovery, manual or USB.
    /// </summary>
    public class InstallationOptionsViewModel : ViewModelBase
    {
        public ICommand NextCommand { get; }
        public ICommand BackCommand { get; }
        public ICommand CancelCommand { get; }

        /// <summary>
        /// Starts from the shared value, so returning to this page shows the choice made earlier
        /// instead of the default.
        /// </summary>
        private InstallationOptions.MainInstallOptions _RadioOptions = InstallationOptions.InstallationType;
        public InstallationOptions.MainInstallOptions RadioOptions
        {
            get => _RadioOptions;
            set
            {
                _RadioOptions = value;
                // Written at once, so the Next command reads the current choice from the shared
                // options.
                InstallationOptions.InstallationType = value;
                OnPropertyChanged(nameof(RadioOptions));
            }
        }

        public InstallationOptionsViewModel(NavigationStore navigationStore)
        {
            logger.Info("InstallationOptionsViewModel entered.");
            NextCommand = new NextInstallCommand(this, navigationStore);
            BackCommand = new BackCommand(navigationStore);
            CancelCommand = new CancelCommand();
        }
    }
}
