/*
 * Sends the user from the TCP port page onward. It makes the TCP page current, clears the shared
 * NextPressedPort flag, then runs that page's own TCPPortCommand with "NextPressed", so the TCP
 * view model handles the next step.
 */
using IXVEVO.Driver.Tools.Logger;
using SUPDInstaller.Stores;
using SUPDInstaller.ViewModels;

namespace SUPDInstaller.Commands
{
    public class AddiPortCommand : CommandBase
    {
        private readonly NavigationStore _navigationStore;
        private readonly TCPPortViewModel _TCPVM;
        public AddiPortCommand(TCPPortViewModel tcpvm, NavigationStore navigationStore)
        {
            logger.Info("AddiPortCommand entered");
            _navigationStore = navigationStore;
            _TCPVM = tcpvm;
        }
        public override void Execute(object parameter)
        {
            _navigationStore.CurrentViewModel = _TCPVM;
            // The flag is cleared before the nested command runs, so that command always starts
            // with it false.
            Models.InstallationOptions.NextPressedPort = false;
            _TCPVM.TCPPortCommand.Execute("NextPressed");
        }

    }
}
