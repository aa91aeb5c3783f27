using SUPDInstaller.Stores;

namespace SUPDInstaller.ViewModels
{
    /// <summary>
    /// The main window's view model: the page shown is the navigation store's current view model.
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        private readonly NavigationStore _navigationStore;

        public ViewModelBase CurrentViewModel => _navigationStore.CurrentViewModel;

        public MainViewModel(NavigationStore navigationStore)
        {
            _navigationStore = navigationStore;
            _navigationStore.CurrentViewModelChanged += () => OnPropertyChanged(nameof(CurrentViewModel));
        }
    }
}
