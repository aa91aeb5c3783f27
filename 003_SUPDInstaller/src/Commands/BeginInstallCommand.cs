/*
 * Starts the installation from the printer preferences page. When run, it locks the page and
 * copies the chosen printer and driver names into the shared InstallationOptions. It then looks up
 * the queue name on a worker thread through PowershellHelperModel. A non-null result moves on to
 * the summary page; a null one unlocks the page and shows the error. The command's enabled state
 * follows the printer name, the loading flag and the chosen port type.
 */
using IXVEVO.Driver.Tools.Logger;
using SUPDInstaller.Models;
using SUPDInstaller.Stores;
using SUPDInstaller.ViewModels;
using System.ComponentModel;
using System.Threading.Tasks;

namespace SUPDInstaller.Commands
{
    public class BeginInstallCommand : CommandBase
    {
        private readonly NavigationStore _navigationStore;
        private readonly PrinterPreferencesViewModel _printPrefVM;
        public BeginInstallCommand(PrinterPreferencesViewModel printPrefVM, NavigationStore navigationstore)
        {
            logger.Info("BeginInstallCommand entered.");
            _navigationStore = navigationstore;
            _printPrefVM = printPrefVM;
            // Registers this view model as the shared printer preferences instance, which the back
            // commands reuse later.
            VMInstances.PPVM = _printPrefVM;
            _printPrefVM.PropertyChanged += OnViewModelPropertyChanged;
        }
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            // The suggested name is the only property whose change events reach CanExecute.
            // LoadingVisible changes are signalled by Execute itself.
            if (e.PropertyName == nameof(_printPrefVM.PrinterSuggestedName))
                OnCanExecuteChanged();
        }
        public override async void Execute(object parameter)
        {
            string QnameExists = string.Empty;
            _printPrefVM.LoadingVisible = true;
            _printPrefVM.ComboEnabled=false;
            _printPrefVM.TextEnabled=false;
            _printPrefVM.ErrorVisible = false;
            _printPrefVM.ErrorTextBox = false;
            _printPrefVM.IsButtonEnabled = false;
            // LoadingVisible is now true, so bound buttons query the command again and find it
            // disabled. This blocks a second run while the lookup is pending.
            OnCanExecuteChanged();

            InstallationOptions.SelectedPrinterName = _printPrefVM.PrinterSuggestedName;            
            InstallationOptions.SelectedDriverName = _printPrefVM.DriverSelectedItem;
            // The lookup runs off the UI thread. Awaiting it resumes on the UI thread, so the view
            // model properties below can be set directly.
            await Task.Run(() =>
            {           
                PowershellHelperModel model = new PowershellHelperModel();                
                QnameExists =model.GetQueueName(InstallationOptions.SelectedPrinterName, DuplicateQname: true);
            });
            // Null is treated as failure. Any other value, even an empty string, counts as
            // success.
            if (QnameExists != null)
                _navigationStore.CurrentViewModel = new SummaryViewModel(_navigationStore);
            else
            {
                _printPrefVM.LoadingVisible = false;
                _printPrefVM.ErrorVisible = true;
                _printPrefVM.ComboEnabled=true;
                _printPrefVM.TextEnabled=true;
                _printPrefVM.ErrorTextBox = true;
                _printPrefVM.IsButtonEnabled = true;
                OnCanExecuteChanged();
            }
        }
        public override bool CanExecute(object parameter)
        {
            // A new WSD port skips the name and loading checks, so the command is enabled even
            // with an empty name.
            if (InstallationOptions.SelectedInstalltype == InstallationOptions.InstallType.NewPort
                                            && InstallationOptions.SelectedPortType == InstallationOptions.PortTypes.WSD)
            {
                return base.CanExecute(parameter);
            }
            else if (_printPrefVM.LoadingVisible)
                return false;
            else if (!string.IsNullOrEmpty(_printPrefVM.PrinterSuggestedName))
            {
                    return base.CanExecute(parameter);
            }
            return false;
        }
    }
}
