/*
 * Returns to the printer preferences page. It reuses the instance held in VMInstances.PPVM when
 * there is one, so values entered there earlier are kept. Otherwise it builds a new one on the
 * same navigation store.
 */
using IXVEVO.Driver.Tools.Logger;
using SUPDInstaller.Stores;
using SUPDInstaller.ViewModels;

namespace SUPDInstaller.Commands
{
    public class AdvanceSettingBackCommand : CommandBase
    {
        private readonly NavigationStore _navigationStore;
        public AdvanceSettingBackCommand(NavigationStore navigationstore)
        {
            _navigationStore = navigationstore;
        }
        public override void Execute(object parameter)
        {
            // Back to the printer preferences view
            _navigationStore.CurrentViewModel = VMInstances.PPVM
                        ?? new PrinterPreferencesViewModel(_navigationStore);
        }
    }
}
