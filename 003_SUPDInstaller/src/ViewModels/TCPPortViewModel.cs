/*
 * Backs the TCP/IP port page, writing the typed address and port name straight into the static
 * InstallationOptions. Each address change proposes a port name that is not already in
 * InstallationOptions.PortNames. The remaining flags drive the page's loading, enabled and error
 * states. TCPPortCommand receives this instance together with the navigation store.
 */
using System.Windows.Input;
using SUPDInstaller.Commands;
using SUPDInstaller.Models;
using SUPDInstaller.Stores;
using System;

namespace SUPDInstaller.ViewModels
{
    public class TCPPortViewModel : ViewModelBase
    {
        private readonly NavigationStore _navigationStore;
        public ICommand TCPPortCommand { get; }
        public ICommand CancelCommand { get; }
        public ICommand PortBackCommand { get; }
        private bool _TCPPortLoadingVisible;
        public bool TCPPortLoadingVisible
        {
            get => _TCPPortLoadingVisible;
            set
            {
                _TCPPortLoadingVisible = value;
                OnPropertyChanged(nameof(TCPPortLoadingVisible));
            }
        }

        private string _TCPAddress;

        public string TCPAddress
        {
            get => _TCPAddress;
            set
            {
                _TCPAddress = value;
                // The address is stored before the suggestion runs, and the suggestion then
                // overwrites any port name typed earlier.
                InstallationOptions.Address = _TCPAddress;
                OnPropertyChanged(nameof(TCPAddress));
                GiveSuggestedPortName();
            }
        }


        public void GiveSuggestedPortName()
        {
            // The name is cut to at most 63 characters before the uniqueness search, and the
            // address is cut further to leave room for the suffix.
            int maxLength = 63;
            string SuggestedPortName = TCPAddress.Substring(0, Math.Min(TCPAddress.Length, maxLength));
            int queueInstanceNumber = 1;

            while (InstallationOptions.PortNames.Contains(SuggestedPortName))
            {
                string suffix = $"_{queueInstanceNumber}";
                SuggestedPortName = TCPAddress.Substring(0, Math.Min(TCPAddress.Length, maxLength - suffix.Length)) + suffix;
                queueInstanceNumber++;
            }

            TCPPortName = SuggestedPortName;
        }

        private string _TCPPortName;
        public string TCPPortName
        {
            get => _TCPPortName;
            set
            {
                _TCPPortName = value;
                // Setting the port name, whether by hand or through the suggestion, immediately
                // replaces InstallationOptions.PortName.
                InstallationOptions.PortName = _TCPPortName;
                OnPropertyChanged(nameof(TCPPortName));
            }
        }

        private bool _TCPAddressEnabled = true;
        public bool TCPAddressEnabled
        {
            get => _TCPAddressEnabled;
            set
            {
                _TCPAddressEnabled = value;
                OnPropertyChanged(nameof(TCPAddressEnabled));
            }
        }
        private bool _TCPPortEnabled = true;
        public bool TCPPortEnabled
        {
            get => _TCPPortEnabled;
            set
            {
                _TCPPortEnabled = value;
                OnPropertyChanged(nameof(TCPPortEnabled));
            }
        }
        private bool _TCPErrorTextBox;
        public bool TCPErrorTextBox
        {
            get => _TCPErrorTextBox;
            set
            {
                // Unlike the other flags, this one raises PropertyChanged only when the value
                // actually changes.
                if (_TCPErrorTextBox != value)
                {
                    _TCPErrorTextBox = value;
                    OnPropertyChanged(nameof(TCPErrorTextBox));
                }
            }
        }
        private bool _TCPErrorVisible;
        public bool TCPErrorVisible
        {
            get => _TCPErrorVisible;
            set
            {
                _TCPErrorVisible = value;
                OnPropertyChanged(nameof(TCPErrorVisible));
            }
        }

        public TCPPortViewModel(NavigationStore navigationStore)
        {
            logger.Info("TCPPortViewModel entered.");
            _navigationStore = navigationStore;
            TCPPortCommand = new TCPPortCommand(this, navigationStore);
            CancelCommand = new CancelCommand();
            PortBackCommand = new PortBackCommand(navigationStore);
            // The backing fields are set directly, so no suggestion runs and the shared options
            // are left untouched during construction.
            _TCPPortName = string.Empty;
            _TCPAddress = string.Empty;
        }
    }
}
