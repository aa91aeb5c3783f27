using SUPDInstaller.ViewModels;
using System;

namespace SUPDInstaller.Stores
{
    /// <summary>
    /// responsible for hosting the current viewmodel, and notifies whenever the viewmodel has changed.
    /// </summary>
    public class NavigationStore
    {
        private ViewModelBase _currentViewModel; // currentviewmodel variable holds the reference to our viewmodel and rendered on GUI

        public ViewModelBase CurrentViewModel // currentviewmodel special version of variable
        {
            get => _currentViewModel;
            set
            {
                // Raises the event on every set, even when the same instance is assigned again.
                // The event has no arguments, so handlers read CurrentViewModel themselves.
                _currentViewModel = value;
                OnCurrentViewModelChanged();
            }
        }

        //method to invoke the event declared currentviewmodelchanged
        private void OnCurrentViewModelChanged()
        {
            CurrentViewModelChanged?.Invoke();
        }

        //Event 
        public event Action CurrentViewModelChanged; // when ever this particular event invokes(CurrentViewModelChanged method), anyone subscribing to this particular event will get notified.
    }
}
