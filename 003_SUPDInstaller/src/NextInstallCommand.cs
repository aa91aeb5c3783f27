/*
 * Moves the installer from the installation options screen to the next screen, chosen by the
 * static InstallationOptions.InstallationType. The constructor publishes the options view model to
 * Commands.VMInstances.IOVM and subscribes to its PropertyChanged, so any property change other
 * than RadioOptions raises CanExecuteChanged. Execute replaces NavigationStore.CurrentViewModel
 * with a new Discovery, Manual or USB view model, and for Manual and USB it then starts port
 * detection or USB setup on the new screen.
 */
using SUPDInstaller.Models;
using SUPDInstaller.Stores;
using SUPDInstaller.ViewModels;
using System.ComponentModel;
using log4net;
namespace SUPDInstaller
{
    public class NextInstallCommand : Commands.CommandBase
    {
      
  
        private readonly NavigationStore _navigationStore;
        private readonly InstallationOptionsViewModel _InstallOptionsVM;
      
        public NextInstallCommand(InstallationOptionsViewModel InstallOptionsVM, NavigationStore navigationStore)
        {
            logger.Info("NextInstallCommand entered.");
            _navigationStore = navigationStore;
            // The chained assignment stores the same view model in this field and in the shared
            // static slot.
            Commands.VMInstances.IOVM = _InstallOptionsVM = InstallOptionsVM;
            _InstallOptionsVM.PropertyChanged += OnViewModelPropertyChanged;
           
        }

        public override void Execute(object parameter)
        {
         // The choice comes from the static InstallationType, not from the command parameter; a
         // value outside the three cases leaves the current screen unchanged.
         switch(InstallationOptions.InstallationType)
            {

                case InstallationOptions.MainInstallOptions.Discovery:
                    _navigationStore.CurrentViewModel = new DiscoveryInstalltionViewModel(_navigationStore);
                    DiscoveryInstalltionViewModel discoveryVm = (DiscoveryInstalltionViewModel)_navigationStore.CurrentViewModel;
                    break;
                case InstallationOptions.MainInstallOptions.Manual:
                    // The store is updated first, and the cast reads the view model back from it
                    // before its work is started.
                    _navigationStore.CurrentViewModel = new DetectingPortsViewModel(_navigationStore);
                    DetectingPortsViewModel detectingVM = (DetectingPortsViewModel)_navigationStore.CurrentViewModel;
                    detectingVM.GetPortsAndContinue();
                    break;
                case InstallationOptions.MainInstallOptions.USB:
                    _navigationStore.CurrentViewModel = new USBOptionsViewModel(_navigationStore);
                    USBOptionsViewModel installVM = (USBOptionsViewModel)_navigationStore.CurrentViewModel;
                    installVM.InitializeUSBModule();
                    break;

            }

        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes to RadioOptions are skipped here; every other property change re-queries
            // whether the command can run.
            if(e.PropertyName != nameof(InstallationOptionsViewModel.RadioOptions))
            {
                OnCanExecuteChanged();
                logger.Info("OnViewModelPropertyChanged entered.");

            }
        }

        public override bool CanExecute(object parameter)
        {
            return base.CanExecute(parameter); 
        }

    }
}
