/*
 * Moves from the welcome screen to the installation options screen, and is enabled only once
 * AgreeCheck is true on the welcome view model. It listens for AgreeCheck changes so bound buttons
 * re-query CanExecute as the box is toggled. The constructor also stores the view model in
 * VMInstances.
 */
using IXVEVO.Driver.Tools.Logger;
using SUPDInstaller.Models;
using SUPDInstaller.Stores;
using SUPDInstaller.ViewModels;
using System.ComponentModel;

namespace SUPDInstaller.Commands
{
    public class NavigateCommand : CommandBase
    {
        private readonly NavigationStore _navigationStore;
        private readonly WelcomeScreenViewModel _welcomeVm;
        public NavigateCommand(WelcomeScreenViewModel welcomeVM, NavigationStore navigationstore)
        {
            logger.Info("NavigateCommand entered.");
            _navigationStore = navigationstore;
            VMInstances.WSVM = _welcomeVm = welcomeVM;
            _welcomeVm.PropertyChanged += this.OnViewModelPropertyChanged;
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(WelcomeScreenViewModel.AgreeCheck))
            {
                this.OnCanExecuteChanged();
            }
        }

        public override void Execute(object parameter)
        {
            // Each run builds a fresh options view model that shares the same navigation store.
            _navigationStore.CurrentViewModel = new InstallationOptionsViewModel(_navigationStore);
            logger.Info("Successfully navigated to Installation Options", "Execute");
        }

        public override bool CanExecute(object parameter)
        {
            if (!_welcomeVm.AgreeCheck)
            {
                return false;
            }

            // Once the agreement is checked, the decision falls through to the base class's
            // CanExecute.
            return base.CanExecute(parameter);

        }
    }
}
