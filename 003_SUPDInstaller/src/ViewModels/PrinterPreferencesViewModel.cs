/*
 * Lets the user pick a driver from the shared DriverNames list. Each non-empty pick asks
 * PowershellHelperModel for a queue name, and the answer goes into PrinterSuggestedName. The
 * constructor selects the first driver, so a suggestion is ready when the page opens. Flags for
 * loading, enabled controls, errors and the button only store a value and notify here.
 * BeginInstallCommand gets this instance and the navigation store.
 */
using SUPDInstaller.Commands;
using SUPDInstaller.Models;
using SUPDInstaller.Stores;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace SUPDInstaller.ViewModels
{
    /// <summary>
    /// The driver and printer name to install, with the host's suggestion for a free queue name.
    /// </summary>
    public class PrinterPreferencesViewModel : ViewModelBase
    {
        public ICommand InstallCommand { get; }
        public ICommand BackCommand { get; }
        public ICommand AdvanceSettingsCommand { get; }
        public ICommand CancelCommand { get; }

        /// <summary>
        /// Returns the shared list itself, not a copy.
        /// </summary>
        public List<string> DriverNames => InstallationOptions.DriverNames;

        private string _DriverSelectedItem;
        public string DriverSelectedItem
        {
            get => _DriverSelectedItem;
            set
            {
                _DriverSelectedItem = value;
                // The selection is announced before the lookup, so the combo box updates even when
                // no suggestion follows.
                OnPropertyChanged(nameof(DriverSelectedItem));
                // A null or empty pick skips the lookup and keeps the previous suggestion.
                if (!string.IsNullOrEmpty(value))
                    PrinterSuggestedName = new PowershellHelperModel().GetQueueName(value);
            }
        }

        private string _PrinterSuggestedName;
        public string PrinterSuggestedName
        {
            get => _PrinterSuggestedName;
            set { _PrinterSuggestedName = value; OnPropertyChanged(nameof(PrinterSuggestedName)); }
        }

        private bool _LoadingVisible;
        public bool LoadingVisible
        {
            get => _LoadingVisible;
            set { _LoadingVisible = value; OnPropertyChanged(nameof(LoadingVisible)); }
        }

        private bool _ComboEnabled = true;
        public bool ComboEnabled
        {
            get => _ComboEnabled;
            set { _ComboEnabled = value; OnPropertyChanged(nameof(ComboEnabled)); }
        }

        private bool _TextEnabled = true;
        public bool TextEnabled
        {
            get => _TextEnabled;
            set { _TextEnabled = value; OnPropertyChanged(nameof(TextEnabled)); }
        }

        private bool _ErrorVisible;
        public bool ErrorVisible
        {
            get => _ErrorVisible;
            set { _ErrorVisible = value; OnPropertyChanged(nameof(ErrorVisible)); }
        }

        private bool _ErrorTextBox;
        public bool ErrorTextBox
        {
            get => _ErrorTextBox;
            set { _ErrorTextBox = value; OnPropertyChanged(nameof(ErrorTextBox)); }
        }

        /// <summary>
        /// Enabled by default; nothing in this class turns it off.
        /// </summary>
        private bool _IsButtonEnabled = true;
        public bool IsButtonEnabled
        {
            get => _IsButtonEnabled;
            set { _IsButtonEnabled = value; OnPropertyChanged(nameof(IsButtonEnabled)); }
        }

        public PrinterPreferencesViewModel(NavigationStore navigationStore)
        {
            logger.Info("PrinterPreferencesViewModel entered.");
            InstallCommand = new BeginInstallCommand(this, navigationStore);
            BackCommand = new PrintPreferencesBackCommand(navigationStore);
            AdvanceSettingsCommand = new AdvanceSettingsButton(navigationStore);
            CancelCommand = new CancelCommand();
            // With no drivers, FirstOrDefault gives null, so no lookup runs and
            // PrinterSuggestedName stays null. With drivers, the first name triggers its
            // queue-name suggestion.
            DriverSelectedItem = DriverNames.FirstOrDefault();
        }
    }
}
