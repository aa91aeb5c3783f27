/*
 * Shows the end of an installation, with success and failure derived from the shared ErrorSuccess
 * code that the install page stored. It also offers a test page and a finish command.
 */
using SUPDInstaller.Commands;
using SUPDInstaller.Models;
using SUPDInstaller.Stores;
using System.Windows.Input;

namespace SUPDInstaller.ViewModels
{
    /// <summary>
    /// The end of an installation: its result, a test page and finish.
    /// </summary>
    public class PrintDriverInstalledViewModel : ViewModelBase
    {
        public ICommand TestPageCommand { get; }
        public ICommand FinishCommand { get; }

        /// <summary>
        /// Only a code of 0 counts as success; any other code, negative or positive, shows the
        /// failed state.
        /// </summary>
        public bool InstallSucceeded => InstallationOptions.ErrorSuccess == 0;

        public bool InstallFailed => !InstallSucceeded;

        /// <summary>
        /// Starts hidden; TestPageCommand gets this instance and the navigation store.
        /// </summary>
        private bool _TestPagePrintedVisible;
        public bool TestPagePrintedVisible
        {
            get => _TestPagePrintedVisible;
            set { _TestPagePrintedVisible = value; OnPropertyChanged(nameof(TestPagePrintedVisible)); }
        }

        public PrintDriverInstalledViewModel(NavigationStore navigationStore)
        {
            logger.Info("PrintDriverInstalledViewModel entered.");
            TestPageCommand = new TestPageCommand(this, navigationStore);
            FinishCommand = new FinishCommand();
        }
    }
}
