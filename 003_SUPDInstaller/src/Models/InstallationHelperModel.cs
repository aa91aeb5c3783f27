/*
 * Passes installation options to a PowerShellCommandGenerator and runs its ProcessTheInstallation
 * with true, returning the integer result. Each call builds a new generator and keeps it in the
 * PowHelper field.
 */
using IXVEVO.Driver.Tools.Logger;
using IXVEVO.Driver.Tools.PrintManagementLib;

namespace SUPDInstaller.Models
{
    public class InstallationHelperModel
    {
        public InstallationHelperModel()
        {
            logger.Info("InstallationHelperModel entered.");
        }
        public int CallInstallMethod(Options options)
        {
            PowHelper = new PowerShellCommandGenerator(options);
            return PowHelper.ProcessTheInstallation(true);            
        }
        PowerShellCommandGenerator PowHelper;
    }
}
