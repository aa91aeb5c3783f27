/*
 * Command that points the shared navigation store at the advanced settings view model, reusing the
 * instance held in VMInstances.ADVM when set.
 */
using SUPDInstaller.Commands;
using SUPDInstaller.Stores;
using SUPDInstaller.ViewModels;


namespace SUPDInstaller
{
    public class AdvanceSettingsButton : CommandBase
    {
        private readonly NavigationStore _navigationStore;

        public AdvanceSettingsButton(NavigationStore navigationstore)
        {
            logger.Info("AdvanceSettingsButton entered.");
            _navigationStore = navigationstore;
        }

        public override void Execute(object parameter)
        {
            // A new view model bound to the same store is built only when ADVM is null.
            _navigationStore.CurrentViewModel = VMInstances.ADVM ?? new AdvanceSettingsViewModel(_navigationStore);
        }
    }
}
