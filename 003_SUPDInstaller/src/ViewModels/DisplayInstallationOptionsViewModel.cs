/*
 * Shows the installation options screen with an overlay while printer port names are fetched
 * through PowershellHelperModel on a background task. The constructor turns the overlay on and
 * then starts the fetch without waiting for it. The task hides the overlay once the helper call
 * returns.
 */
using SUPDInstaller.Commands;
using SUPDInstaller.Stores;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Windows;
using System.Windows.Threading;
using SUPDInstaller.Models;

namespace SUPDInstaller.ViewModels
{
   public class DisplayInstallationOptionsViewModel:ViewModelBase
    {
        #region property
        public ICommand BackCommand { get; }
        public ICommand InstallCommand { get; }

        private bool isOverlayVisible;
        public bool IsOverlayVisible
        {
            get => isOverlayVisible;
            set
            {
                if (isOverlayVisible != value)
                {
                    isOverlayVisible = value;
                    OnPropertyChanged(nameof(IsOverlayVisible)); // Notify WPF
                }
            }
        }
        #endregion
        public DisplayInstallationOptionsViewModel(NavigationStore navigationstore)
        {
            logger.Info("DisplayInstallationOptionsViewModel entered.");
            BackCommand = new BackCommand(navigationstore);
            InstallCommand = new InstallCommand(navigationstore);
            IsOverlayVisible = true;
            GetPortNames();
        }

        /// <summary>
        /// Being async void, it returns to the constructor at its first await, so the constructor
        /// finishes before the port names are read.
        /// </summary>
        public async void GetPortNames()
        {
            await Task.Run(() =>
            {
                PowershellHelperModel powershellHelperModel = new PowershellHelperModel();
                powershellHelperModel.GetPortNamesFromHelper();
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                }), DispatcherPriority.Background);

                // Runs inside the task only after GetPortNamesFromHelper returns, so the overlay
                // stays up for the whole fetch.
                IsOverlayVisible = false;
            });


         
        }
    }
}
