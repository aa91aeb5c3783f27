/*
 * Builds PowerShell command strings from InstallerConstants pieces and runs them through
 * IPowerShellEx to stage driver packages, add drivers, ports and queues, and remove them.
 * GetInfFiles sets driverName and ProcessTheInstallation stores QueueNameGenerator's result in
 * queueName, so the command builders depend on those calls having run first, in the order
 * ProcessTheInstallation uses. Every value from the user enters a command through Quote. The
 * chosen port and queue names are written back into the options' Install section, and results are
 * reported as errcodesucc or errcodefail, with messages on the console and in the log.
 */
using IXVEVO.Driver.Tools.PowershellCmdProcessor;
using IXVEVO.Driver.Tools.PrinterSettings;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Text.RegularExpressions;

namespace IXVEVO.Driver.Tools.PrintManagementLib
{
    /// <summary>
    /// The generator's state, and the install, upgrade and removal built from InstallerConstants' command pieces.
    /// </summary>
    public partial class PowerShellCommandGenerator : IPowerShellCommandGenerator
    {
        /// <summary>
        /// Every PowerShell call in this class goes through this executor.
        /// </summary>
        private IPowerShellEx objPowershell;
        private IPTHelper PrintTicketHelperObj;
        private INativemethod nativeMethods;
        /// <summary>
        /// Parsed command line; CreateNewPort and ProcessTheInstallation also write the final port
        /// and queue names back into its Install section.
        /// </summary>
        private Options optionsInfo;
        /// <summary>
        /// Set by ProcessPreConfig and read by the preset code, which also copes with it being
        /// null.
        /// </summary>
        private PreConfigurationSettings cfgSettings;
        /// <summary>
        /// Set by GetInfFiles and read by the driver and printer commands, so GetInfFiles must
        /// succeed before those are built.
        /// </summary>
        private string driverName;
        /// <summary>
        /// Set in ProcessTheInstallation and read by CreatePrinterInstallationCommand and, for
        /// installs, by ProcessPreConfig.
        /// </summary>
        private string queueName;

        public PowerShellCommandGenerator() : this(new Options())
        {
        }

        public PowerShellCommandGenerator(Options optionsInfo)
        {
            this.optionsInfo = optionsInfo;
            objPowershell = new PowerShellExecutor();
            PrintTicketHelperObj = new PrintTicketHelper();
            nativeMethods = new Nativemethod();
        }

        /// <summary>A PowerShell single-quoted string literal holding value as it is.</summary>
        private static string Quote(string value)
        {
            // Inside a PowerShell single-quoted string only single quotes, in their ASCII or
            // typographic forms, are special, and each is escaped by doubling it. Example: O'Brien
            // becomes 'O''Brien'. A null value gives ''.
            return "'" + Regex.Replace(value ?? "", "['\u2018\u2019\u201A\u201B]", "$0$0") + "'";
        }

        public string CreateDriverInstallationCommand()
        {
            return InstallerConstants.PSE_ADD_PRINTER_DRIVER + InstallerConstants.PSE_NAME_TAG + Quote(driverName);
        }

        public string CreatePrinterInstallationCommand()
        {
            InstallationOptions install = optionsInfo.Install;
            // Share, comment and location are appended only when their switch was seen on the
            // command line.
            string command = InstallerConstants.PSE_ADD_PRINTER + InstallerConstants.PSE_NAME_TAG + Quote(queueName) + " "
                + InstallerConstants.PSE_ADD_PRINTER_DRIVERNAME_TAG + Quote(driverName)
                + InstallerConstants.PSE_ADD_PRINTER_PORTNAME_TAG + Quote(install.PortName);
            if (optionsInfo.ShareNameSwitch)
                command += InstallerConstants.PSE_SHARED_TAG + InstallerConstants.PSE_SHARE_NAME_TAG + Quote(install.ShareName);
            if (optionsInfo.CommentSwitch)
                command += InstallerConstants.PSE_COMMENT + Quote(install.CommentSwitch);
            if (optionsInfo.LocationSwitch)
                command += InstallerConstants.PSE_LOCATION + Quote(install.LocationSwitch);
            return command;
        }

        public string CreateSetPropertyCommand(string printerName, string propertyName, string propertyValue)
        {
            return string.Join(" ", InstallerConstants.PSE_SET_PRINTER_PROPERTY, InstallerConstants.PSE_PRINTER_NAME, Quote(printerName),
                InstallerConstants.PSE_PROPERTY_NAME, Quote(propertyName), InstallerConstants.PSE_VALUE, Quote(propertyValue));
        }

        public string CreateGetPropertyCommand(string printerName, string propertyName)
        {
            return InstallerConstants.PSE_GET_PRINTER_PROPERTY + InstallerConstants.PSE_PRINTER_NAME + " " + Quote(printerName) + " "
                + InstallerConstants.PSE_PROPERTY_NAME + " " + Quote(propertyName);
        }

        /// <summary>
        /// The INF in the -f folder, else in the working folder; null when there is none. Sets the
        /// driver name from -d, else from the INF's [Strings] models entry, which needs a known
        /// [Manufacturer] entry.
        /// </summary>
        public string GetInfFiles()
        {
            // With no install section or no -f path, the working folder is searched.
            string folder = optionsInfo.Install?.INFPath ?? Directory.GetCurrentDirectory();
            // Files are sorted by full path and only the first is used, so with several INFs the
            // alphabetically first wins.
            string inf = Directory.Exists(folder) ? Directory.GetFiles(folder, "*" + InstallerConstants.INF).OrderBy(f => f).FirstOrDefault() : null;
            if (inf == null)
            {
                Console.WriteLine("No INF file found in " + folder);
                logger.Error("No INF file found in " + folder, nameof(GetInfFiles));
                return null;
            }
            if (optionsInfo.DriverNameSwitch)
            {
                driverName = optionsInfo.Install.DriverNameSwitch;
                return inf;
            }
            // Any one of the listed section and key pairs counts as a match; a positive character
            // count from the read is taken as found.
            bool manufacturerFound = InstallerConstants.manufacturerSections.Any(section =>
                nativeMethods.GetPrivateProfileString(section.Key, section.Value, "", out StringBuilder value, 256, inf) > 0);
            // The model string read from [Strings] becomes the driver name and is limited to the
            // 256-character buffer.
            if (manufacturerFound && nativeMethods.GetPrivateProfileString(InstallerConstants.STRINGS_SECTION, InstallerConstants.HP_MODELS, "", out StringBuilder model, 256, inf) > 0)
            {
                driverName = model.ToString();
                return inf;
            }
            Console.WriteLine("The INF file " + inf + " names no supported driver.");
            logger.Error("The INF file " + inf + " names no supported driver.", nameof(GetInfFiles));
            return null;
        }

        public int ExecuteInstallCommands(bool bExecute, List<string> commands)
        {
            if (!bExecute)
            {
                // With bExecute false the commands are only printed, as a dry run, and success is
                // returned.
                commands.ForEach(Console.WriteLine);
                return InstallerConstants.errcodesucc;
            }
            // All commands go into one VExecute call. Only its overall flag is used and the
            // results are discarded.
            return objPowershell.VExecute(commands, false, out List<Collection<PSObject>> results)
                ? InstallerConstants.errcodesucc : InstallerConstants.errcodefail;
        }

        private bool Execute(string command)
        {
            return Execute(command, out Collection<PSObject> result);
        }

        /// <summary>Copies the INF package into the driver store.</summary>
        private bool StageInf(string inf)
        {
            int requiredSize = 0;
            // The INF's own folder is passed as the source path, and only the boolean result is
            // used.
            bool staged = nativeMethods.CopyToDriverStore(inf, Path.GetDirectoryName(inf), Nativemethod.OemSourceMediaType.SPOST_PATH,
                Nativemethod.OemCopyStyle.SP_COPY_NEWER, null, 0, ref requiredSize, null);
            if (!staged)
            {
                Console.WriteLine("Failed to stage " + inf);
                logger.Error("Failed to stage " + inf, nameof(StageInf));
            }
            return staged;
        }

        /// <summary>Imports the certificate files beside the INF into the trusted publishers.</summary>
        private void ImportCertificates(string inf)
        {
            // Every .cer file in the INF's folder is imported separately; a failed import is
            // logged as a warning and does not stop the install.
            foreach (string cer in Directory.GetFiles(Path.GetDirectoryName(inf), "*.cer"))
            {
                if (!Execute("Import-Certificate -FilePath " + Quote(cer) + " -CertStoreLocation " + Quote(@"Cert:\LocalMachine\TrustedPublisher")))
                    logger.Warn("Failed to import certificate " + cer, nameof(ImportCertificates));
            }
        }

        /// <summary>name itself when free, else with _1, _2... appended until it is free.</summary>
        private static string FreeName(string name, ICollection<string> taken)
        {
            string candidate = name;
            // Comparison ignores case. Example: name P with P and P_1 taken tries P, then P_1, and
            // returns P_2.
            for (int i = 1; taken.Contains(candidate, StringComparer.OrdinalIgnoreCase); i++)
                candidate = name + "_" + i;
            return candidate;
        }

        /// <summary>The names of the host's print queues.</summary>
        public List<string> GetPrinterNames()
        {
            // The execution flag is ignored. No collection gives an empty list, and a queue
            // without a Name property contributes null.
            Execute(InstallerConstants.PSE_GetPrinter, out Collection<PSObject> printers);
            return (printers ?? new Collection<PSObject>()).Select(p => p.Properties[InstallerConstants.PSE_NAME]?.Value?.ToString()).ToList();
        }

        private bool Execute(string command, out Collection<PSObject> result)
        {
            return objPowershell.VExecute(command, false, out result);
        }

        /// <summary>
        /// The queue name to install under: name when free; else null with -x, or name_1, name_2...
        /// </summary>
        public string QueueNameGenerator(string name)
        {
            List<string> printers = GetPrinterNames();
            // With -x an existing name aborts; without it a taken name gets a suffix. The strict
            // check applies only when there is an install section.
            if (printers.Contains(name, StringComparer.OrdinalIgnoreCase) && optionsInfo.Install != null && optionsInfo.Install.StrictQSwitch)
            {
                Console.WriteLine("Queue " + name + " already exists. Installation aborted.");
                logger.Error("Queue " + name + " already exists.", nameof(QueueNameGenerator));
                return null;
            }
            return FreeName(name, printers);
        }

        /// <summary>Resolves the address and pings it.</summary>
        private static bool IsReachable(string address)
        {
            try
            {
                // An IP literal resolves to itself. Only the first address is pinged, and no
                // address, a DNS failure or a ping exception is logged and counts as unreachable.
                IPAddress[] addresses = Dns.GetHostAddresses(address);
                using (Ping ping = new Ping())
                    return ping.Send(addresses.ElementAt(0)).Status == IPStatus.Success;
            }
            catch (Exception e)
            {
                logger.Error("Address validation failed. " + e.Message, nameof(IsReachable));
                return false;
            }
        }

        /// <summary>
        /// Makes the -t port: an existing port of that name is used as it is, unless --np asks for
        /// a new one (name_1, name_2...). TCP and WSD addresses are checked first unless -o.
        /// </summary>
        public bool CreateNewPort()
        {
            InstallationOptions install = optionsInfo.Install;
            string type = install.PortType;
            // Type comparisons ignore case. Other port types get neither the reachability check
            // nor an address part in the command.
            bool tcp = type.Equals(InstallerConstants.TCP_PORT, StringComparison.OrdinalIgnoreCase);
            bool wsd = type.Equals(InstallerConstants.WSD_PORT, StringComparison.OrdinalIgnoreCase);
            List<string> ports = GetPrinterPortNames().ToList();
            // Reuse is decided before any reachability check, so an existing port is accepted even
            // when its printer is offline.
            if (ports.Contains(install.PortName, StringComparer.OrdinalIgnoreCase) && !install.NewPort)
            {
                logger.Info("Port " + install.PortName + " exists and is used as it is.", nameof(CreateNewPort));
                return true;
            }
            if ((tcp || wsd) && !install.OfflineSwitch && !IsReachable(install.PortAddress))
            {
                Console.WriteLine("The printer at " + install.PortAddress + " cannot be reached. Use -o to install it offline.");
                return false;
            }
            // The name written back is the one the queue will use. Example: --np with a port Lab
            // already present gives Lab_1.
            install.PortName = FreeName(install.PortName, ports);
            string command = InstallerConstants.PSE_ADD_PRINTER_PORT + InstallerConstants.PSE_NAME_TAG + Quote(install.PortName) + " ";
            if (tcp)
            {
                command += InstallerConstants.PSE_PRINTER_HOST_ADDRESS + Quote(install.PortAddress);
                if (optionsInfo.SNMPPortNo)
                    command += InstallerConstants.PSE_SNMP_PORT + Convert.ToInt32(install.SNMPPortNo);
                // SNMP stays on unless disabled, and the community name is public when none was
                // given.
                if (!optionsInfo.DisableSNMPEnable)
                    command += " " + InstallerConstants.PSE_SNMP + InstallerConstants.PSE_SNMPCOMMUNITY.TrimStart()
                        + Quote(optionsInfo.SNMPComNameSwitch ? install.SNMPComNameSwitch : "public");
            }
            else if (wsd)
            {
                command += InstallerConstants.PSE_DEVICE_URL + Quote(install.PortAddress);
            }
            if (!Execute(command))
            {
                Console.WriteLine("Failed to create port " + install.PortName);
                return false;
            }
            return true;
        }

        public int ProcessTheInstallation(bool bExecute)
        {
            InstallationOptions install = optionsInfo.Install;
            // GetInfFiles sets driverName, which every later command needs. Certificates are
            // imported before the package is staged.
            string inf = GetInfFiles();
            if (inf == null)
                return InstallerConstants.errcodefail;
            if (!optionsInfo.SkipCert)
                ImportCertificates(inf);
            if (!StageInf(inf))
                return InstallerConstants.errcodefail;
            // Stage-only stops after the driver-store copy, before any PowerShell command runs.
            if (install.InfStageSwitch)
            {
                Console.WriteLine("Successfully staged " + inf);
                return InstallerConstants.errcodesucc;
            }
            // The driver command always comes first, so the queue is added in the same VExecute
            // call after its driver.
            List<string> commands = new List<string>() { CreateDriverInstallationCommand() };
            // Add-driver-only runs just that first command and never creates a port or queue.
            if (install.AdddriverSwitch)
                return Report(ExecuteInstallCommands(bExecute, commands), "Successfully added the driver " + driverName);

            // A port is created or checked only when a port type was given; otherwise the port
            // name is passed on as given.
            if (optionsInfo.PortTypeSwitch && !CreateNewPort())
                return InstallerConstants.errcodefail;
            // The queue is named after the driver when no queue name was given.
            queueName = QueueNameGenerator(string.IsNullOrEmpty(install.QueueName) ? driverName : install.QueueName);
            if (queueName == null)
                return InstallerConstants.errcodefail;
            commands.Add(CreatePrinterInstallationCommand());
            if (ExecuteInstallCommands(bExecute, commands) != InstallerConstants.errcodesucc)
            {
                Console.WriteLine("Failed to install " + driverName + InstallerConstants.TO + queueName);
                return InstallerConstants.errcodefail;
            }
            // The final name, possibly with a suffix, is written back so later steps and the
            // caller see it.
            install.QueueName = queueName;
            // Setting the default printer is skipped on a dry run and with the ND switch, and its
            // failure only logs a warning.
            if (!install.NDSwitch && bExecute && !nativeMethods.SetPrinterAsDefault(queueName))
                logger.Warn("Failed to set " + queueName + " as the default printer.", nameof(ProcessTheInstallation));
            if (optionsInfo.PDLTypeSwitch)
                UpdatePDL(queueName, install.PDLType, optionsInfo.PDLTypeForceSwitch);
            if (optionsInfo.Bidi)
                new UpdateNow().updateConfiguration(queueName);
            // Pre-config runs last because it reads queueName. Its failure fails the whole install
            // even though the queue stays installed.
            if (optionsInfo.PreConfigState && !ProcessPreConfig())
                return InstallerConstants.errcodefail;
            Console.WriteLine(InstallerConstants.SUCCESSFULLY_INSTALLED + driverName + InstallerConstants.TO + queueName);
            logger.Info(InstallerConstants.SUCCESSFULLY_INSTALLED + driverName + InstallerConstants.TO + queueName, nameof(ProcessTheInstallation));
            return InstallerConstants.errcodesucc;
        }

        private static int Report(int result, string success)
        {
            Console.WriteLine(result == InstallerConstants.errcodesucc ? success : "The command failed; see the log for details.");
            return result;
        }

        /// <summary>-u: stages the newer INF and adds its driver again, which moves the driver's queues to it.</summary>
        public int ProcessUpgrade()
        {
            // Upgrade skips certificates, ports and queues.
            string inf = GetInfFiles();
            if (inf == null || !StageInf(inf))
                return InstallerConstants.errcodefail;
            return Report(ExecuteInstallCommands(true, new List<string>() { CreateDriverInstallationCommand() }), "Successfully upgraded the driver " + driverName);
        }

        /// <summary>remove -p removes the queue; remove -d the driver, and with --infremove its driver-store package.</summary>
        public int ProcessUninstall()
        {
            RemovalOptions remove = optionsInfo.Remove;
            // The queue switch takes precedence: when it is set, the driver options are ignored.
            string command = optionsInfo.RemovalQueueNameSwitch
                ? InstallerConstants.PSE_RemovePrinter + Quote(remove.QueueName)
                : InstallerConstants.PSE_RemoveDriver + Quote(remove.DriverName) + (remove.InfRemoveSwitch ? " " + InstallerConstants.PSE_RemoveFromDriverStore : "");
            string target = optionsInfo.RemovalQueueNameSwitch ? remove.QueueName : remove.DriverName;
            if (!Execute(command))
            {
                Console.WriteLine("Failed to remove " + target + "; see the log for details.");
                return InstallerConstants.errcodefail;
            }
            Console.WriteLine("Successfully removed " + target);
            return InstallerConstants.errcodesucc;
        }
    }
}
