using IXVEVO.Driver.Tools.PowershellCmdProcessor;
using IXVEVO.Driver.Tools.PrintManagementLib;

namespace IXVEVO.Driver.Tools.PrintManagement
{
    /// <summary>PrintManagement.exe: parses the command line and hands the verb to the real classes.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Options options = new Options();
            options.VPopulateOptionsInfo(args);
            if (!string.IsNullOrEmpty(options.Install?.LogFilePath))
                logger.configureLogFileName(options.Install.LogFilePath);
            return Run(options);
        }

        /// <summary>Runs one parsed command line; 0 on success, 100 on failure.</summary>
        public static int Run(Options options)
        {
            if (options.Install != null)
            {
                if (!options.InstallState)
                    return InstallerConstants.errcodefail;
                PowerShellCommandGenerator generator = new PowerShellCommandGenerator(options);
                return options.Install.UpgradeSwitch ? generator.ProcessUpgrade() : generator.ProcessTheInstallation(true);
            }
            if (options.Update != null)
                return Update(options);
            if (options.Remove != null)
                return new PowerShellCommandGenerator(options).ProcessUninstall();
            return options.Help ? InstallerConstants.errcodesucc : InstallerConstants.errcodefail;
        }

        /// <summary>update -n: --cfg, --bidi and --pdl on an existing queue.</summary>
        private static int Update(Options options)
        {
            UpdateOptions update = options.Update;
            if (!((options.Bidi || options.PDLTypeSwitch || options.PreConfigState) && options.QueueNameSwitch))
                return InstallerConstants.errcodefail;
            int result = InstallerConstants.errcodesucc;
            if (options.PreConfigState && !new PowerShellCommandGenerator(options).ProcessPreConfig())
                result = InstallerConstants.errcodefail;
            if (options.Bidi)
                new UpdateNow().updateConfiguration(update.QueueName);
            if (options.PDLTypeSwitch)
                new UpdateNow().updatePDL(update.QueueName, update.PDLType, options.PDLTypeForceSwitch);
            return result;
        }
    }
}
