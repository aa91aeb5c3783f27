/*
 * Sends a test page through the PowerShell helper model, then shows the test-page-printed message
 * on the installed-driver view model. The send runs on the calling thread, and the message is
 * shown once SendTestPage returns, without checking any result. CanExecute is not overridden, so
 * the base class decides when this runs.
 */
using IXVEVO.Driver.Tools.Logger;
using SUPDInstaller.Models;
using SUPDInstaller.Stores;
using SUPDInstaller.ViewModels;

namespace SUPDInstaller.Commands
{
    public class TestPageCommand : CommandBase
    {
        private readonly NavigationStore _navigationStore;
        private readonly PrintDriverInstalledViewModel _pdVM;
        public TestPageCommand(PrintDriverInstalledViewModel pdVM, NavigationStore navigationStore)
        {
            logger.Info("TestPageCommand entered.");
            _pdVM = pdVM;
            _navigationStore = navigationStore;
        }

        public override void Execute(object parameter)
        {
            PowershellHelperModel helper = new PowershellHelperModel();
            helper.SendTestPage();
            _pdVM.TestPagePrintedVisible = true;
        }
    }
}
