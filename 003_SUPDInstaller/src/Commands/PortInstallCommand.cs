/*
 * Routes the manual-settings page to its next screen. With an existing port it goes straight to
 * printer preferences; otherwise it opens the page for the chosen new port type (local, TCP or
 * WSD). Execute reads the choices from the static InstallationOptions, while CanExecute reads them
 * from the manual settings view model. Property changes on that view model trigger re-evaluation
 * of CanExecute. The constructor stores the view model in VMInstances.
 */
using IXVEVO.Driver.Tools.Logger;
using SUPDInstaller.Models;
using SUPDInstaller.Stores;
using SUPDInstaller.ViewModels;
using System.ComponentModel;

namespace SUPDInstaller.Commands
{
    public class PortInstallCommand : CommandBase
    {
        private readonly NavigationStore _navigationStore;
        private readonly ManualSettingsViewModel _manualSettingVM;

        public PortInstallCommand(ManualSettingsViewModel manualSettingVM, NavigationStore navigationStore)
        {
            logger.Info("PortInstallCommand entered.");
            _navigationStore = navigationStore;
            VMInstances.ManualVM = _manualSettingVM = manualSettingVM;
            _manualSettingVM.PropertyChanged += OnViewModelPropertyChanged;
        }

        public override void Execute(object parameter)
        {
            // This branch uses the static SelectedInstalltype, not the view model's RadioOption
            // that CanExecute checks.
            if (InstallationOptions.SelectedInstalltype == InstallationOptions.InstallType.ExistingPort)
            {
                _navigationStore.CurrentViewModel = new PrinterPreferencesViewModel(_navigationStore);
                logger.Info("Selected Existing port", "Execute");
            }
            else
            {
                switch (InstallationOptions.SelectedPortType)
                {
                    case InstallationOptions.PortTypes.Local:
                        _navigationStore.CurrentViewModel = new LocalPortViewModel(_navigationStore);
                        logger.Info("Selected Local port", "Execute");
                        break;
                    case InstallationOptions.PortTypes.TCP:
                        _navigationStore.CurrentViewModel = new TCPPortViewModel(_navigationStore);
                        logger.Info("Selected TCP port", "Execute");
                        break;
                    case InstallationOptions.PortTypes.WSD:
                        _navigationStore.CurrentViewModel = new WSDPortViewModel(_navigationStore);
                        logger.Info("Selected WSD port", "Execute");
                        break;
                    // Any other port type leaves the current view as it is.
                    default:
                        break;
                }
            }
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(ManualSettingsViewModel.PortItemSelectedIndex) ||
                e.PropertyName != nameof(ManualSettingsViewModel.PortTypeSelectedIndex) ||
                e.PropertyName != nameof(ManualSettingsViewModel.RadioOption))
            {
                OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// An index of -1 means nothing is selected, and each radio option checks only its own
        /// list. For example, ExistingPort with PortItemSelectedIndex -1 returns false even when a
        /// port type index is set.
        /// </summary>
        public override bool CanExecute(object parameter)
        {
            if (_manualSettingVM.RadioOption == InstallationOptions.InstallType.ExistingPort && _manualSettingVM.PortItemSelectedIndex >= 0)
            {
                return base.CanExecute(parameter);
            }
            else if (_manualSettingVM.RadioOption == InstallationOptions.InstallType.NewPort && _manualSettingVM.PortTypeSelectedIndex >= 0)
            {
                return base.CanExecute(parameter);
            }

            return false;
        }
    }
}
