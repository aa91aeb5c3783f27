/*
 * Static, process-wide store of the installer's choices, shared by commands and view models across
 * pages. A value set on one page can be read on later ones and survives going back. The enums name
 * the main install path, whether a port is reused, the port kind and the PDL choice.
 */
using IXVEVO.Driver.Tools.Logger;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SUPDInstaller.Models
{
    public static class InstallationOptions
    {
        public static string DriverName;
        public static string InfPath;
        public static string PortName;
        public static string Address;
        public static string QueueName;
        public static string AutoQueueName;
        public static InstallType SelectedInstalltype;
        public static string DriverType;
        public static string DriverArchitecture;
        public static string DriverVersion;
        public static string DiscoverySelectedPrinter;
        public static string DiscoveryHostName;
        public static string DiscoveryModelName;
        /// <summary>
        /// Starts at -1, before any port index is stored.
        /// </summary>
        public static int PortIndex = -1;
        public static string SelectedDriverName;
        public static string SelectedPrinterName;
        public static List<string> DriverNames = new List<string>();
        public static Dictionary<string, string> QDpair= new Dictionary<string, string>();
        public static PortTypes SelectedPortType;
        public static PdlTypes SelectedPdlType;
        public static string PDLType;
        public static string cfgpath;
        public static string Comment;
        public static string Sharename;
        public static string Location;

        public static bool USBRemoveSwitch = true;


        public static bool DiscoveryCheckSwitch = true;
        public static ObservableCollection<string> PortNames = new ObservableCollection<string>();
        public static int SelectedPortTypeIndex;
        public static int ErrorSuccess = 0;
        /// <summary>
        /// Starts at Default. ManualSearchingButton sets it to Manual, and
        /// PrintPreferencesBackCommand lets Discovery override the port type when choosing where to
        /// go back.
        /// </summary>
        public static MainInstallOptions InstallationType = MainInstallOptions.Default;

        /// <summary>
        /// Set to true by ManualSearchingButton. BackToOptionsCommand needs this flag and the
        /// discovery view model's own flag both true before it resets the options page to
        /// Discovery.
        /// </summary>
        public static bool ManualsearchButton = false;
        /// <summary>
        /// AddiPortCommand clears this flag before it runs the TCP page's command with
        /// "NextPressed".
        /// </summary>
        public static bool NextPressedPort = false;
        public enum MainInstallOptions
        {
            Default,
            Discovery,
            Manual,
            USB
        }
        public enum InstallType
        {
            ExistingPort,
            NewPort
        }
        public enum PortTypes
        {
            Local,
            TCP,
            WSD
        }
        public enum PdlTypes
        {
            Auto,
            PCL6,
            PS
        }

        public const string CMD_EXE = "cmd.exe";
        /// <summary>
        /// Arguments for cmd.exe. /C runs the rundll32 call to PrintUIEntry and then closes the
        /// shell. /k prints a test page to the printer whose name follows /n.
        /// </summary>
        public const string PRINTUI_TESTPAGE = "/C rundll32 printui.dll PrintUIEntry /k /n";
        public const string WSD = "WSD";
    }
}
