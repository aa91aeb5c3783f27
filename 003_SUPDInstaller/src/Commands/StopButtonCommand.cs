/*
 * Ends a running printer discovery. It stops the search through the view model's BonjourManager,
 * swaps the stop button for the search button and shows the completion label. It then shows either
 * the results list or the not-found message, depending on whether any printers were collected. It
 * sets StopButtonClicked, which SearchAgainCommand clears when a new search begins.
 */
using IXVEVO.Driver.Tools.Logger;
using SUPDInstaller.Models;
using SUPDInstaller.Resources;
using SUPDInstaller.Stores;
using SUPDInstaller.ViewModels;
using System.Resources;
using System.Windows;
using System.Windows.Resources;

namespace SUPDInstaller.Commands
{
    class StopButtonCommand : CommandBase
    {
        private readonly NavigationStore _navigationStore;
        private readonly DiscoveryInstalltionViewModel _DiscoveryPortVM;
        public StopButtonCommand(DiscoveryInstalltionViewModel discoveryInstalltionViewModel, NavigationStore navigationstore)
        {
            logger.Info("stopButtonSeting entered.");
            _navigationStore = navigationstore;
            _DiscoveryPortVM = discoveryInstalltionViewModel;
        }
        /// <summary>
        /// Always executable; visibility of the stop button controls when it can be used.
        /// </summary>
        public override bool CanExecute(object parameter)
        {
            return true;
        }

        public override void Execute(object parameter)
        {
            ResourceManager res = new ResourceManager("SUPDInstaller.Resources", typeof(DiscoveryInstalltionViewModel).Assembly);
            // The completion label is read from the project's strongly typed resources under
            // IDS_SEARCH_COMPLETE.
            string SEARCH_COMPLETEText = Resources.Resources.ResourceManager.GetString("IDS_SEARCH_COMPLETE");
            _DiscoveryPortVM.BonjourManager.StopSearch();
            _DiscoveryPortVM.ProgressBarVisibility = Visibility.Collapsed;
            _DiscoveryPortVM.SearchButtonVisibility = Visibility.Visible;
            _DiscoveryPortVM.SearchEnabled = true;
            _DiscoveryPortVM.stopButtonVisibility = Visibility.Collapsed;
            _DiscoveryPortVM.SearchText = SEARCH_COMPLETEText;
            // With zero items the list stays hidden and the not-found panel appears. With one or
            // more items the list is shown and the not-found panel is left as it was.
            if (_DiscoveryPortVM.items.Count == 0)
            {
                _DiscoveryPortVM.printerNotFound = Visibility.Visible;
                _DiscoveryPortVM.ListViewVisibilty = Visibility.Collapsed;
            }
            else
            {
                _DiscoveryPortVM.ListViewVisibilty = Visibility.Visible;
            }
            // The searching image is hidden in both outcomes.
            _DiscoveryPortVM.printerImgVisibilty = Visibility.Collapsed;
            _DiscoveryPortVM.StopButtonClicked = true;
        }
    }
}
