/*
 * Creates a local printer port from the local-port page. It first locks input, shows a loading
 * state and refuses any name already in the known port list. It then creates the port on a
 * background thread and either goes on to printer preferences or shows a failure dialog centered
 * over the main window. The loading flag both drives the page and disables the command, because
 * the command listens to the view model's PropertyChanged. The constructor also stores the view
 * model in VMInstances.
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
    public class LocalPortCommand : CommandBase
    {
        private readonly NavigationStore _navigationStore;
        private readonly LocalPortViewModel _LocalPortVM;

        public LocalPortCommand(LocalPortViewModel localPortVM, NavigationStore navigationStore)
        {
            logger.Info("LocalPortCommand entered.");
            // Stores the view model in the shared static slot as well as in this command's own
            // field.
            VMInstances.LocalPortVM = _LocalPortVM = localPortVM;
            _navigationStore = navigationStore;
            // Subscribing here lets bound controls re-query CanExecute whenever the loading flag
            // changes.
            _LocalPortVM.PropertyChanged += this.OnViewModelPropertyChanged;
        }

        /// <summary>
        /// Execute is async void because ICommand.Execute returns void. The state reset after the
        /// await runs only once the background task has finished.
        /// </summary>
        public async override void Execute(object parameter)
        {
            _LocalPortVM.LocalPortLoadingVisible = true;
            _LocalPortVM.LocalPortTextEnabled = false;
            _LocalPortVM.LocalErrorVisible = false;
            _LocalPortVM.LocalErrorTextBox = false;
            // The comparison ignores case, so "Port1" matches an existing "PORT1" and is refused
            // before any port creation is attempted.
            bool isexistingLocalPort = InstallationOptions.PortNames.Any(s => s.Equals(InstallationOptions.PortName, StringComparison.OrdinalIgnoreCase));
            if (isexistingLocalPort)
            {
                // On a duplicate the method restores the input and loading flags itself, because
                // the reset at the end of the method is never reached.
                _LocalPortVM.LocalErrorTextBox = true;
                _LocalPortVM.LocalErrorVisible = true;
                _LocalPortVM.LocalPortLoadingVisible = false;
                _LocalPortVM.LocalPortTextEnabled = true;
                return;
            }
            // Port creation runs off the UI thread so the page stays responsive while the loading
            // state is shown.
            await Task.Run(() => {
                PowershellHelperModel helper = new PowershellHelperModel();
                bool result = helper.CreatePortHelper(InstallationOptions.PortTypes.Local, false);
                if (result)
                {
                    // Invoke blocks the worker until the name is added to PortNames on the UI
                    // thread, so the list is updated before navigation happens.
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        InstallationOptions.PortNames.Add(InstallationOptions.PortName);
                    })
                    );
                    _navigationStore.CurrentViewModel = new PrinterPreferencesViewModel(_navigationStore);
                }
                else
                {
                    // BeginInvoke at Background priority queues the failure dialog on the UI
                    // thread without blocking the worker.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        UnableToCreateLocalPortView localPortView = new UnableToCreateLocalPortView();
                        var window = Application.Current.MainWindow;
                        double localPortViewWidth = localPortView.Width;
                        double localPortViewHeight = localPortView.Height;

                        // Centers the dialog on the main window. For example, a window 800 wide at
                        // Left 100 with a dialog 400 wide gives (800 - 400) / 2 + 100 = 300.
                        double xCenter = (window.Width - localPortViewWidth) / 2 + window.Left;
                        double yCenter = (window.Height - localPortViewHeight) / 2 + window.Top;

                        localPortView.Left = xCenter;
                        localPortView.Top = yCenter;
                        localPortView.ShowDialog();
                    }), DispatcherPriority.Background);
                }
            });
            // Runs after the background task on both the success and the failure path, ending the
            // loading state and re-enabling the text input.
            _LocalPortVM.LocalPortLoadingVisible = false;
            _LocalPortVM.LocalPortTextEnabled = true;
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(LocalPortViewModel.LocalPortLoadingVisible))
            {
                OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Returning false while loading stops a second click from starting a second port creation.
        /// </summary>
        public override bool CanExecute(object parameter)
        {
            if (_LocalPortVM.LocalPortLoadingVisible)
                return false;

            return true;
        }
    }
}
