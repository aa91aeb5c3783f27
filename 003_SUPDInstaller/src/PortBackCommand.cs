/*
 * Command that moves navigation back to the manual settings view model, reusing
 * VMInstances.ManualVM if it is set and otherwise creating one on the same navigation store.
 */
using SUPDInstaller.Commands;
using SUPDInstaller.Stores;
using SUPDInstaller.ViewModels;

namespace SUPDInstaller
{
    public class PortBackCommand : CommandBase
    {
        private readonly NavigationStore _navigationStore;

        public PortBackCommand(NavigationStore navigationStore)
        {
            logger.Info("PortBackCommand entered.");
            _navigationStore = navigationStore;
        }

        public override void Execute(object parameter)
        {
            _navigationStore.CurrentViewModel = VMInstances.ManualVM ?? new ManualSettingsViewModel(_navigationStore);
        }
    }
}
