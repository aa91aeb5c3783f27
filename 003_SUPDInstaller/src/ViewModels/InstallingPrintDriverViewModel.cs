/*
 * Starts the installation as soon as the page is built, using the choices the earlier pages left
 * in the shared InstallationOptions. BuildOptions turns those values into an argument list and
 * parses it into Options. Install runs the install call on the thread pool and stores its result
 * code in ErrorSuccess. It then switches the navigation store to the installed page, which reads
 * that code.
 */
using IXVEVO.Driver.Tools.PrintManagementLib;
using SUPDInstaller.Models;
using SUPDInstaller.Stores;
using System.Collections.Generic;
using System.Threading.Tasks;
using InstallationOptions = SUPDInstaller.Models.InstallationOptions;

namespace SUPDInstaller.ViewModels
{
    /// <summary>
    /// Runs the installation the wizard collected, then shows the installed page.
    /// </summary>
    public class InstallingPrintDriverViewModel : ViewModelBase
    {
        private readonly NavigationStore _navigationStore;

        public InstallingPrintDriverViewModel(NavigationStore navigationStore)
        {
            logger.Info("InstallingPrintDriverViewModel entered.");
            _navigationStore = navigationStore;
            Install();
        }

        /// <summary>The install command line for the choices made: INF, port, queue, driver, share, comment, location, PDL and cfg.</summary>
        private static Options BuildOptions()
        {
            // The install, INF, driver and printer-name pairs are always sent, even when a value
            // is null.
            List<string> args = new List<string>() { "install", "-f", InstallationOptions.InfPath, "-d", InstallationOptions.SelectedDriverName, "-n", InstallationOptions.SelectedPrinterName };
            // Only a new WSD port is described by type and address; an existing, local or TCP port
            // goes by its name with -p.
            if (InstallationOptions.SelectedInstalltype == InstallationOptions.InstallType.NewPort && InstallationOptions.SelectedPortType == InstallationOptions.PortTypes.WSD)
                args.AddRange(new[] { "-t", InstallationOptions.WSD, "-a", InstallationOptions.Address });
            else
                args.AddRange(new[] { "-p", InstallationOptions.PortName });
            // Each optional pair is added only when its value is non-empty. For example, a comment
            // "Floor 2" adds "-c", "Floor 2", and a null share adds nothing.
            foreach (var (option, value) in new[] { ("--share", InstallationOptions.Sharename), ("-c", InstallationOptions.Comment),
                ("-l", InstallationOptions.Location), ("--pdl", InstallationOptions.PDLType), ("--cfg", InstallationOptions.cfgpath) })
            {
                if (!string.IsNullOrEmpty(value))
                    args.AddRange(new[] { option, value });
            }
            Options options = new Options();
            options.VPopulateOptionsInfo(args.ToArray());
            return options;
        }

        /// <summary>
        /// The constructor returns at the first await, so the page shows while the install runs;
        /// the code after the await resumes on the caller's synchronization context.
        /// </summary>
        private async void Install()
        {
            Options options = BuildOptions();
            // Task.Run keeps the blocking install call off the calling thread.
            InstallationOptions.ErrorSuccess = await Task.Run(() => new InstallationHelperModel().CallInstallMethod(options));
            logger.Info("Installation finished with " + InstallationOptions.ErrorSuccess);
            // This navigation comes after ErrorSuccess is set, because the next page derives
            // success from it.
            _navigationStore.CurrentViewModel = new PrintDriverInstalledViewModel(_navigationStore);
        }
    }
}
