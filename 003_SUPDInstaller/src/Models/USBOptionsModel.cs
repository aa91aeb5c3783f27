/*
 * Stages and unstages the driver for the USB path. DriverStaging resolves the INF path stored in
 * InstallationOptions.InfPath and passes options with the stage switch set through
 * InstallationHelperModel. DriverUnLoad calls the native CallUnload export and logs either success
 * or any exception.
 */
using IXVEVO.Driver.Tools.Logger;
using IXVEVO.Driver.Tools.PrintManagementLib;
using System;
using System.Runtime.InteropServices;

namespace SUPDInstaller.Models
{
    public class USBOptionsModel
    {
        /// <summary>
        /// Native export bound by entry point name. A missing DLL or export shows up at the first
        /// call as an exception, which DriverUnLoad catches and logs. A false return is not logged.
        /// </summary>
        [DllImport("HP.UnmanagedHelper.dll", EntryPoint = "CallUnload")]
        public static extern bool CallUnload();
        public void DriverStaging()
        {
            InstallHelper = new InstallationHelperModel();
            Options installoptions = new Options();
            // This InstallationOptions comes from the print management library. The next line
            // reads the static InstallationOptions of this namespace, which takes precedence over
            // the imported name.
            installoptions.Install = new IXVEVO.Driver.Tools.PrintManagementLib.InstallationOptions();
            installoptions.Install.INFPath = installoptions.ResolveInfFilepath(InstallationOptions.InfPath);
            installoptions.Install.InfStageSwitch = true;
            InstallHelper.CallInstallMethod(installoptions);
        }
        public void DriverUnLoad()
        {
           try
            {
                if (CallUnload())
                    logger.Info("Driver unstaging Completed Successfully.");
            }
            catch (Exception exe)
            {
                logger.Error("Error while Unloading the driver." + exe);
            }
        }

        InstallationHelperModel InstallHelper;
    }
}
