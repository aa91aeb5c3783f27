using System.Collections.Generic;

namespace IXVEVO.Driver.Tools.PowershellCmdProcessor
{

    public interface IPowerShellCommandGenerator
    {
        /// <summary>
        /// Create the  command base on current json definarion to install driver
        /// </summary>
        /// <returns>command string</returns>
        string CreateDriverInstallationCommand();

        /// <summary>
        /// Create the  command base on current json definarion to create printer
        /// </summary>
        string CreatePrinterInstallationCommand();

        /// <summary>
        ///  Create the  command base on current json definarion to Set the specified property of the specified printer.
        /// </summary>
        string CreateSetPropertyCommand(string printerName, string propertyName, string propertyValue);

        /// <summary>
        /// Create the  command base on current json definarion to  Get the specified property of the specified printer.
        /// </summary>
        string CreateGetPropertyCommand(string printerName, string propertyName);

        /// <summary>
        /// Find the inf file from the parser
        /// </summary>
        string GetInfFiles();
        
        /// <summary>
        /// run the commands and return the status
        /// </summary>
        int ExecuteInstallCommands(bool bExecute, List<string> commands);

        /// <summary>
        /// process the install based on the json/xml definarion
        /// </summary>
        int ProcessTheInstallation(bool bExecute);

        /// <summary>
        /// Process the pre config.json, if any.
        /// </summary>
        bool ProcessPreConfig();

        /// <summary>
        /// process the uninstall
        /// </summary>
        int ProcessUninstall();

        /// <summary>
        /// process the upgrade
        /// </summary>
        int ProcessUpgrade();
        
    }
}
