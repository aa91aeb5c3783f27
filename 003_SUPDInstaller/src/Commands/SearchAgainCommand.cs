/*
 * Restarts printer discovery on the discovery page. It empties the found-printer list, starts a
 * new search and switches the page into its searching state: progress bar and stop button shown,
 * search button, results list and not-found message hidden. It sets the same view model fields
 * that StopButtonCommand sets when a search ends.
 */
using SUPDInstaller.ViewModels;
using System.Resources;
using System.Windows;
using SUPDInstaller.Resources;
using System.Windows.Resources;

namespace SUPDInstaller.Commands
{
    internal class SearchAgainCommand : CommandBase
    {
        private readonly DiscoveryInstalltionViewModel _discoveryVM;
        public SearchAgainCommand(DiscoveryInstalltionViewModel discoveryVM)
        {
            _discoveryVM = discoveryVM;
        }
        /// <summary>
        /// Always executable, so the button's enabled state comes only from the visibility and
        /// enabled flags set below.
        /// </summary>
        public override bool CanExecute(object parameter)
        {
            return true;
        }
        public override void Execute(object parameter)
        {
            ResourceManager res = new ResourceManager("SUPDInstaller.Resources", typeof(DiscoveryInstalltionViewModel).Assembly);
            // The label comes from the project's strongly typed resources, under the
            // IDS_SEARCH_FOR_PRINTER key.
            string SEARCH_FOR_PRINTERText = Resources.Resources.ResourceManager.GetString("IDS_SEARCH_FOR_PRINTER");
            // The list is cleared before StartDiscovery, so the new search begins with no entries.
            _discoveryVM.items.Clear();
            _discoveryVM.printerImgVisibilty = Visibility.Visible;
            _discoveryVM.ListViewVisibilty = Visibility.Collapsed;
            _discoveryVM.StartDiscovery();
            _discoveryVM.ProgressBarVisibility = Visibility.Visible;
            _discoveryVM.SearchButtonVisibility = Visibility.Collapsed;
            _discoveryVM.stopButtonVisibility = Visibility.Visible;
            _discoveryVM.SearchEnabled = true;
            // Clearing this flag undoes the value StopButtonCommand sets when a search is stopped.
            _discoveryVM.StopButtonClicked = false;
            _discoveryVM.SearchText = SEARCH_FOR_PRINTERText;
            _discoveryVM.printerNotFound = Visibility.Collapsed;
        }
    }
}
