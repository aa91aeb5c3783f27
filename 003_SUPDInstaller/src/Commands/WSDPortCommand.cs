/*
 * Checks a WSD printer address on a background thread, after putting the WSD page into a loading
 * state with text input disabled. A valid address moves on to printer preferences; an invalid one
 * shows the unable-to-connect dialog centered over the main window. Unlike the local and TCP
 * commands, it does no duplicate-name check, creates no port here, and neither overrides
 * CanExecute nor listens for property changes. As a result, the base class alone decides whether
 * it can run.
 */
using IXVEVO.Driver.Tools.Logger;
using SUPDInstaller.Models;
using SUPDInstaller.Stores;
using SUPDInstaller.ViewModels;
using SUPDInstaller.Views;
using System.Windows;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace SUPDInstaller.Commands
{
    public class WSDPortCommand : CommandBase
    {
        private readonly NavigationStore _navigationStore;
        private readonly WSDPortViewModel _WSDPortVM;

        public WSDPortCommand(WSDPortViewModel wsdPortVM, NavigationStore navigationStore)
        {
            logger.Info("WSDPortCommand entered.");
            _navigationStore = navigationStore;
            VMInstances.WSDVM = _WSDPortVM = wsdPortVM;
        }
        public async override void Execute(object parameter)
        {
            _WSDPortVM.WSDPortLoadingVisible = true;
            _WSDPortVM.WSDPortTextEnabled = false;
            await Task.Run(() => {
                PowershellHelperModel helper = new PowershellHelperModel();
                // The result of the address check alone chooses between navigation and the failure
                // dialog.
                bool isvalidaddress = helper.CheckValidAddress();
                if (isvalidaddress)
                {
                    _navigationStore.CurrentViewModel = new PrinterPreferencesViewModel(_navigationStore);
                }
                else
                {
                    // BeginInvoke at Background priority queues the dialog on the UI thread
                    // without blocking the worker, so the flags below are reset straight away.
                    Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
                    {
                        UnableToConnectView unableToConnectView = new UnableToConnectView();
                        var window = Application.Current.MainWindow;
                        double unableToConnectWidth = unableToConnectView.Width;
                        double unableToConnectHeight = unableToConnectView.Height;

                        // Centers the dialog on the main window. For example, a window 800 wide at
                        // Left 0 with a dialog 400 wide gives xCenter = (800 - 400) / 2 + 0 = 200.
                        double xCenter = (window.Width - unableToConnectWidth) / 2 + window.Left;
                        double yCenter = (window.Height - unableToConnectHeight) / 2 + window.Top;

                        unableToConnectView.Left = xCenter;
                        unableToConnectView.Top = yCenter;
                        unableToConnectView.ShowDialog();
                    }), DispatcherPriority.Background);
                }
                // The loading state is cleared inside the task after either outcome, so no work
                // remains after the await.
                _WSDPortVM.WSDPortLoadingVisible = false;
                _WSDPortVM.WSDPortTextEnabled = true;
            });

        }
    }
}
