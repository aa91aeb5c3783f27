/*
 * Backs the WSD port page, keeping the typed device address in InstallationOptions.Address, where
 * the summary later reads it as the port. Unlike the TCP page, it derives no port name.
 * WSDPortCommand gets this instance and the navigation store, and the two flags control the
 * loading indicator and whether the address box can be edited.
 */
using System.Windows.Input;
using SUPDInstaller.Commands;
using SUPDInstaller.Models;
using SUPDInstaller.Stores;

namespace SUPDInstaller.ViewModels
{
    public class WSDPortViewModel : ViewModelBase
    {
        private readonly NavigationStore _navigationStore;
        public ICommand WSDPortCommand { get; }
        public ICommand CancelCommand { get; }
        public ICommand PortBackCommand { get; }
        private string _WSDAddress;

        public string WSDAddress
        {
            get => _WSDAddress;
            set
            {
                _WSDAddress = value;
                // Every edit, including an empty string, overwrites the shared address
                // immediately, before listeners are notified.
                InstallationOptions.Address = _WSDAddress;
                OnPropertyChanged(nameof(WSDAddress));
            }
        }
        private bool _WSDPortLoadingVisible;
        public bool WSDPortLoadingVisible
        {
            get => _WSDPortLoadingVisible;
            set
            {
                _WSDPortLoadingVisible = value;
                OnPropertyChanged(nameof(WSDPortLoadingVisible));
            }
        }
       
        /// <summary>
        /// Starts true, so the address box can be edited when the page first appears.
        /// </summary>
        private bool _WSDPortTextEnabled = true;
        public bool WSDPortTextEnabled
        {
            get => _WSDPortTextEnabled;
            set
            {
                _WSDPortTextEnabled = value;
                OnPropertyChanged(nameof(WSDPortTextEnabled));
            }
        }

        public WSDPortViewModel(NavigationStore navigationStore)
        {
            logger.Info("WSDPortViewModel entered.");
            _navigationStore = navigationStore;
            WSDPortCommand = new WSDPortCommand(this, navigationStore);
            PortBackCommand = new PortBackCommand(navigationStore);
            CancelCommand = new CancelCommand();            
        }
    }
}
