/*
 * Creates a TCP printer port from the TCP page. After refusing a name already in PortNames, it can
 * validate the address on a background thread; a failed check sends the user to the
 * additional-port-info page instead of creating the port. A "NextPressed" parameter sets a static
 * flag that skips this check and is passed on to port creation. Success records the name and goes
 * to printer preferences, while failure shows a centered unable-to-connect dialog. CanExecute
 * needs a non-empty name and address and no work in progress.
 */
using IXVEVO.Driver.Tools.Logger;
using SUPDInstaller.Models;
using SUPDInstaller.Stores;
using SUPDInstaller.ViewModels;
using SUPDInstaller.Views;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace SUPDInstaller.Commands
{
    public class TCPPortCommand : CommandBase
    {
        private readonly NavigationStore _navigationStore;
        private readonly TCPPortViewModel _TCPPortVM;
        public TCPPortCommand(TCPPortViewModel tcpviewmodel, NavigationStore navigationStore)
        {
            logger.Info("TCPPortCommand entered.");
            _navigationStore = navigationStore;
            VMInstances.TCPVM = _TCPPortVM = tcpviewmodel;
            _TCPPortVM.PropertyChanged += OnViewModelPropertyChanged;
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // CanExecute reads these three properties, so a change to any of them triggers a
            // re-query.
            if (e.PropertyName == nameof(TCPPortViewModel.TCPPortLoadingVisible) || e.PropertyName == nameof(TCPPortViewModel.TCPPortName) || e.PropertyName == nameof(TCPPortViewModel.TCPAddress))
            {
                OnCanExecuteChanged();
            }
        }

        public async override void Execute(object parameter)
        {
            _TCPPortVM.TCPPortLoadingVisible = true;
            _TCPPortVM.TCPAddressEnabled = false;
            _TCPPortVM.TCPPortEnabled = false;
            _TCPPortVM.TCPErrorTextBox = false;
            _TCPPortVM.TCPErrorVisible = false;
            // The same case-insensitive duplicate check as the local-port command. On a match the
            // error flags are shown and both inputs are re-enabled before returning.
            bool isexistingTcpPort = InstallationOptions.PortNames.Any(s => s.Equals(InstallationOptions.PortName, StringComparison.OrdinalIgnoreCase));
            if (isexistingTcpPort)
            {
                _TCPPortVM.TCPErrorTextBox = true;
                _TCPPortVM.TCPErrorVisible = true;
                _TCPPortVM.TCPPortLoadingVisible = false;
                _TCPPortVM.TCPAddressEnabled = true;
                _TCPPortVM.TCPPortEnabled = true;
                return;
            }

            // Only the exact, case-sensitive string "NextPressed" sets the flag, since
            // string.Compare returns 0 on equality. This command only ever sets the flag to true.
            if ((parameter != null) && (string.Compare(parameter.ToString(), "NextPressed") == 0))
            {
                InstallationOptions.NextPressedPort = true;
            }
            await Task.Run(() => {
                PowershellHelperModel helper = new PowershellHelperModel();
                // With the flag set, address validation is skipped and creation is attempted
                // directly.
                if (!InstallationOptions.NextPressedPort)
                {
                    bool isvalidaddress = helper.CheckValidAddress();
                    if (!isvalidaddress)
                    {
                        // Returning here skips port creation. The loading state is still cleared
                        // after the await.
                        _navigationStore.CurrentViewModel = new AdditionalPortInfoViewModel(_TCPPortVM, _navigationStore);
                        return;
                    }
                }
                // LocalPortCommand passes false as the second argument, while this command passes
                // the current flag.
                bool result = helper.CreatePortHelper(InstallationOptions.PortTypes.TCP, InstallationOptions.NextPressedPort);
                if (result)
                {
                    // Invoke blocks the worker until the name is added on the UI thread, so
                    // PortNames is updated before navigation.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                       {
                           InstallationOptions.PortNames.Add(InstallationOptions.PortName);
                       })
                   );
                    _navigationStore.CurrentViewModel = new PrinterPreferencesViewModel(_navigationStore);
                }
                else
                {
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        UnableToConnectView unableToConnectView = new UnableToConnectView();
                        var window = Application.Current.MainWindow;
                        double unableToConnectWidth = unableToConnectView.Width;
                        double unableToConnectHeight = unableToConnectView.Height;

                        // Centers the dialog on the main window. For example, a window 900 tall at
                        // Top 50 with a dialog 300 tall gives yCenter = (900 - 300) / 2 + 50 =
                        // 350.
                        double xCenter = (window.Width - unableToConnectWidth) / 2 + window.Left;
                        double yCenter = (window.Height - unableToConnectHeight) / 2 + window.Top;

                        unableToConnectView.Left = xCenter;
                        unableToConnectView.Top = yCenter;
                        unableToConnectView.ShowDialog();
                    }), DispatcherPriority.Background);
                }
            });
            // Runs after every path of the task, including the redirect for an invalid address.
            _TCPPortVM.TCPPortLoadingVisible = false;
            _TCPPortVM.TCPAddressEnabled = true;
            _TCPPortVM.TCPPortEnabled = true;
        }
        public override bool CanExecute(object parameter)
        {
            if (_TCPPortVM.TCPPortLoadingVisible)
                return false;
            // Both fields must be non-empty. For example, a name "IP_1" with an empty address
            // returns false.
            if ((_TCPPortVM.TCPPortName.Length > 0) && (_TCPPortVM.TCPAddress.Length > 0))
            {
                return true;
            }
            return false;

        }
    }
}
