/*
 * Holds the name typed for a new local port and copies each change into the shared PortName, which
 * later becomes the -p value of the install. It also holds visibility and enable flags for a
 * loading indicator, the text box and an error message. Here these flags only keep their defaults
 * and raise change notifications. LocalPortCommand gets this instance and the navigation store.
 */
using SUPDInstaller.Commands;
using SUPDInstaller.Models;
using SUPDInstaller.Stores;
using System.Windows.Input;

namespace SUPDInstaller.ViewModels
{
    /// <summary>
    /// A new local port: its name, and the busy and error states while it is made.
    /// </summary>
    public class LocalPortViewModel : ViewModelBase
    {
        public ICommand LocalPortCommand { get; }
        public ICommand PortBackCommand { get; }
        public ICommand CancelCommand { get; }

        /// <summary>
        /// Starts empty rather than null, so the bound text box and PortName begin with "".
        /// </summary>
        private string _LocalPortName = string.Empty;
        public string LocalPortName
        {
            get => _LocalPortName;
            set
            {
                _LocalPortName = value;
                // Every update from the binding overwrites the shared PortName, including one to
                // an empty string.
                InstallationOptions.PortName = value;
                OnPropertyChanged(nameof(LocalPortName));
            }
        }

        private bool _LocalPortLoadingVisible;
        public bool LocalPortLoadingVisible
        {
            get => _LocalPortLoadingVisible;
            set { _LocalPortLoadingVisible = value; OnPropertyChanged(nameof(LocalPortLoadingVisible)); }
        }

        /// <summary>
        /// True by default, so the name box can be edited until something turns it off.
        /// </summary>
        private bool _LocalPortTextEnabled = true;
        public bool LocalPortTextEnabled
        {
            get => _LocalPortTextEnabled;
            set { _LocalPortTextEnabled = value; OnPropertyChanged(nameof(LocalPortTextEnabled)); }
        }

        /// <summary>
        /// Like the other flags, setting this only stores the value and notifies; nothing here
        /// reacts to it.
        /// </summary>
        private bool _LocalErrorVisible;
        public bool LocalErrorVisible
        {
            get => _LocalErrorVisible;
            set { _LocalErrorVisible = value; OnPropertyChanged(nameof(LocalErrorVisible)); }
        }

        private bool _LocalErrorTextBox;
        public bool LocalErrorTextBox
        {
            get => _LocalErrorTextBox;
            set { _LocalErrorTextBox = value; OnPropertyChanged(nameof(LocalErrorTextBox)); }
        }

        public LocalPortViewModel(NavigationStore navigationStore)
        {
            logger.Info("LocalPortViewModel entered.");
            LocalPortCommand = new LocalPortCommand(this, navigationStore);
            PortBackCommand = new PortBackCommand(navigationStore);
            CancelCommand = new CancelCommand();
        }
    }
}
