/*
 * Static slots holding the current view model for each installer page, so code can reach a page's
 * state without a direct reference. The commands shown here fill five of these slots in their
 * constructors, and each new command instance overwrites the previous value.
 */
using SUPDInstaller.ViewModels;

namespace SUPDInstaller.Commands
{
    public static class VMInstances
    {
        public static ManualSettingsViewModel ManualVM;
        public static LocalPortViewModel LocalPortVM;
        public static TCPPortViewModel TCPVM;
        public static WSDPortViewModel WSDVM;
        public static PrinterPreferencesViewModel PPVM;
        public static AdvanceSettingsViewModel ADVM;
        public static WelcomeScreenViewModel WSVM;
        public static InstallationOptionsViewModel IOVM;
        public static DiscoveryInstalltionViewModel DIVM;
    }
}
