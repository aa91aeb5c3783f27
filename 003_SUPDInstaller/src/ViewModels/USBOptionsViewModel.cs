/*
 * Runs USB driver staging in the background while showing a progress text. InitializeUSBModule
 * either stages the driver directly or, when InstallationOptions.USBRemoveSwitch is set, first
 * unloads the existing driver. Both paths end by replacing the navigation store's current view
 * model with the completion page.
 */
using System.Threading.Tasks;
using SUPDInstaller.Commands;
using System;
using SUPDInstaller.Models;
using SUPDInstaller.Stores;
using System.Windows.Input;
using System.Resources;

namespace SUPDInstaller.ViewModels
{
    public class USBOptionsViewModel:ViewModelBase
    {
        private readonly NavigationStore _navigationStore;
        public ICommand CancelCommand { get; }
        ResourceManager resourceManager = new ResourceManager("SUPDInstaller.Resources", typeof(USBOptionsViewModel).Assembly);
        private readonly USBOptionsModel USBModel;
        /// <summary>
        /// Status texts that StagingText switches between as the steps progress.
        /// </summary>
        private string add_drv_str = Resources.Resources.ResourceManager.GetString("IDS_ADD_DRIVER_TO_STORE");
        private string rem_drv_str = Resources.Resources.ResourceManager.GetString("IDS_REMOVE_PREV_DRIVER");

        private string stagingText;
        public bool TaskDone = false;
        public string StagingText
        {
            
                get => stagingText;
                set
                {
                    stagingText = value;
                    OnPropertyChanged(nameof(StagingText));
                }
           
        }

        public USBOptionsViewModel(NavigationStore navigationStore)
        {
            _navigationStore = navigationStore;
            CancelCommand = new CancelCommand();
            USBModel = new USBOptionsModel();
        }

        public void InitializeUSBModule()
        {
            if (InstallationOptions.USBRemoveSwitch)
            {
                StagingText = rem_drv_str;
                UnloadDriver();
            }
            else
            {
                StagingText = add_drv_str;
                StageDriver();
            }
        }

        /// <summary>
        /// The unload runs on a thread-pool thread, and staging starts from inside that task, so
        /// the add-driver text appears only after unloading returns.
        /// </summary>
        public async void UnloadDriver()
        {
            await Task.Run(() =>
            {
                USBModel.DriverUnLoad();
                logger.Info("Successfully unstaged the existing drivers.");
                StagingText = add_drv_str;
                StageDriver();


            });
        }
        public async void StageDriver()
        {
            await Task.Run(() =>
            {
                USBModel.DriverStaging();                
                // This assignment happens on a worker thread, so CurrentViewModelChanged
                // subscribers are notified from that thread; the log line is written only after
                // navigation.
                _navigationStore.CurrentViewModel = new USBInstallCompleteVM(_navigationStore);
                logger.Info("Successfully staged the driver.");

            });

        }



    }
}
