/*
 * Backs the manual-installation page. The user either picks an existing port from the shared
 * PortNames list or picks the type of a new port. Each selection is written to InstallationOptions
 * right away. Those shared values decide later whether the install sends an existing port name or
 * a new WSD port's type and address. PortInstallCommand gets this instance and reads the choice.
 */
using SUPDInstaller.Commands;
using SUPDInstaller.Models;
using SUPDInstaller.Stores;
using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace SUPDInstaller.ViewModels
{
    /// <summary>
    /// Manual installation: an existing port of the host, or the type of a new port.
    /// </summary>
    public class ManualSettingsViewModel : ViewModelBase
    {
        public ICommand NextCommand { get; }
        public ICommand BackCommand { get; }
        public ICommand CancelCommand { get; }

        /// <summary>
        /// Returns the shared collection itself, so changes to it made elsewhere show in the list.
        /// </summary>
        public ObservableCollection<string> PortNames => InstallationOptions.PortNames;

        /// <summary>
        /// The names follow enum declaration order, because the port-type index is cast straight to
        /// the enum below.
        /// </summary>
        public string[] PortTypes { get; } = Enum.GetNames(typeof(InstallationOptions.PortTypes));

        /// <summary>
        /// Starts from the shared value, so a return to this page keeps the earlier radio choice.
        /// </summary>
        private InstallationOptions.InstallType _RadioOption = InstallationOptions.SelectedInstalltype;
        public InstallationOptions.InstallType RadioOption
        {
            get => _RadioOption;
            set
            {
                _RadioOption = value;
                InstallationOptions.SelectedInstalltype = value;
                OnPropertyChanged(nameof(RadioOption));
            }
        }

        /// <summary>
        /// -1 stands for no selection, which matches a combo box with nothing chosen.
        /// </summary>
        private int _PortItemSelectedIndex = -1;
        public int PortItemSelectedIndex
        {
            get => _PortItemSelectedIndex;
            set
            {
                _PortItemSelectedIndex = value;
                // PortIndex takes every index, even -1, but PortName changes only for a real
                // selection. Clearing the list selection therefore leaves the last chosen name in
                // place.
                InstallationOptions.PortIndex = value;
                if (value >= 0)
                    InstallationOptions.PortName = PortNames[value];
                OnPropertyChanged(nameof(PortItemSelectedIndex));
            }
        }

        private int _PortTypeSelectedIndex = -1;
        public int PortTypeSelectedIndex
        {
            get => _PortTypeSelectedIndex;
            set
            {
                _PortTypeSelectedIndex = value;
                InstallationOptions.SelectedPortTypeIndex = value;
                // Without this guard, clearing the selection would cast -1 to the enum.
                if (value >= 0)
                    InstallationOptions.SelectedPortType = (InstallationOptions.PortTypes)value;
                OnPropertyChanged(nameof(PortTypeSelectedIndex));
            }
        }

        public ManualSettingsViewModel(NavigationStore navigationStore)
        {
            logger.Info("ManualSettingsViewModel entered.");
            NextCommand = new PortInstallCommand(this, navigationStore);
            BackCommand = new BackToOptionsCommand(navigationStore);
            CancelCommand = new CancelCommand();
        }
    }
}
