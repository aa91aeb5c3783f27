/*
 * Navigates back by making VMInstances.WSVM the current view model.
 */
using IXVEVO.Driver.Tools.Logger;
using SUPDInstaller.Stores;
using SUPDInstaller.ViewModels;

namespace SUPDInstaller.Commands
{
    public class BackCommand : CommandBase
    {
        private readonly NavigationStore _navigationStore;
        public BackCommand(NavigationStore navigationstore)
        {
            logger.Info("BackCommand entered.");
            _navigationStore = navigationstore;
        }

        public override void Execute(object parameter)
        {
            // Unlike most back commands, this one builds no new instance when the shared slot is
            // empty.
            _navigationStore.CurrentViewModel = VMInstances.WSVM;
           
        }
    }
}
