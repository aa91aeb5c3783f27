/*
 * Parses the command line for five verbs (install, update, migrate, remove and csv) with the
 * CommandLine library, then turns the chosen verb's values into boolean flags on Options for
 * callers to check. VPopulateOptionsInfo hands the arguments and the Options instance to the
 * parser, whose callback reports the verb name and the one sub-option object it filled. The method
 * stores that object in the matching property, checks option combinations, and sets flags such as
 * InstallState, PortTypeSwitch or RemovalQueueNameSwitch. GetUsage builds the help text the parser
 * shows for the help verb. For migrate and remove, a rejected combination sets the verb property
 * back to null and prints the reason.
 */
using CommandLine;
using CommandLine.Text;
using System;

namespace IXVEVO.Driver.Tools.PrintManagementLib
{ 
   
    /// <summary>
    /// Defines the option variables for install verb
    /// </summary>
    public class InstallationOptions
    {

        /// <summary>
        /// Parses -f command line option
        /// </summary>
        [Option('f', HelpText = "Path to the driver INF file.")]
        public string INFPath { get; set; }

        /// <summary>
        /// Parse -n command line option
        /// </summary>
        [Option('n', HelpText = "Queue Name to be used for the installation.")]
        public string QueueName { get; set; }

        /// <summary>
        /// Parse -s or --share command line option
        /// </summary>
        [Option('s', "share", HelpText = "Share Name to be used for the installation.")]
        public string ShareName { get; set; }

        /// <summary>
        /// Parse --infstage command line option
        /// </summary>
        [Option('i', "infstage", HelpText = "Stages the driver. No installation.")]
        public bool InfStageSwitch { get; set; }

        /// <summary>
        /// Parse --adddriver command line option
        /// </summary>
        [Option('r', "adddriver", HelpText = "Adds the Printer Driver after Pre - Loading")]
        public bool AdddriverSwitch { get; set; }

        /// <summary>
        /// Parse -p or --port command line option
        /// </summary>
        [Option('p', "port", HelpText = "Specifies the Port to which the printer is be to installed.")]
        public string PortName { get; set; }

        /// <summary>
        /// Parse -t or --porttype command line option
        /// </summary>
        [Option('t', "porttype", HelpText = "In case the specified Port Name does not exist. A new port can be created using this switch. TCP, WSD, and Local are the allowed values")]
        public string PortType { get; set; }

        /// <summary>
        /// Parse -a or --portaddress command line option
        /// </summary>
        [Option('a', "portaddress", HelpText = "Specifies the port address e.g. IP address for TCP Port or filepath for local port")]
        public string PortAddress { get; set; }

        /// <summary>
        /// Parse --np command line option
        /// </summary>
        [Option("np", HelpText = "Always create a new port ( appends _1 to existing portnames")]
        public bool NewPort { get; set; }

        /// <summary>
        /// Parse --cfg command line option
        /// </summary>
        [Option("cfg", HelpText = "Path to the cfg file.")]
        public string CFGFileName { get; set; }

        /// <summary>
        /// Parse -u or --upgrade command line option
        /// </summary>
        [Option('u', "upgrade", HelpText = "Upgrades the driver.")]
        public bool UpgradeSwitch { get; set; }

        /// <summary>
        /// Parse -o or --offline command line option
        /// </summary>
        [Option('o', "offline", HelpText = "Mark this printer as offline")]
        public bool OfflineSwitch { get; set; }

        /// <summary>
        /// Parse --x command line option
        /// </summary>
        [Option("x", HelpText = "If queue with same name exists , abort installation")]
        public bool StrictQSwitch { get; set; }

        /// <summary>
        /// Parse --nd command line option
        /// </summary>
        [Option("nd", HelpText = "Do not set as Default.")]
        public bool NDSwitch { get; set; }

        /// <summary>
        /// Parse -c or --Comment command line option
        /// </summary>
        [Option('c', "Comment", HelpText = "Comment details.")]
        public string CommentSwitch { get; set; }

        /// <summary>
        /// Parse -l or --Location command line option
        /// </summary>
        [Option('l', "Location", HelpText = "Location details.")]
        public string LocationSwitch { get; set; }

        /// <summary>
        /// Parse -d or --drivername command line option
        /// </summary>
        [Option('d', "drivername", HelpText = "Driver Name.")]
        public string DriverNameSwitch { get; set; }

        /// <summary>
        /// Parse --snmpcom command line option
        /// </summary>
        [Option("snmpcom", HelpText = "SNMP Community Name.")]
        public string SNMPComNameSwitch { get; set; }

        /// <summary>
        /// Parse --portnum command line option
        /// </summary>
        [Option("portnum", HelpText = "SNMP Port No.")]
        public string SNMPPortNo { get; set; }

        /// <summary>
        /// Parse --log command line option
        /// </summary>
        [Option("log", HelpText = "Logfile Path.")]
        public string LogFilePath { get; set; }

        /// <summary>
        /// Parse --q command line option
        /// </summary>
        [Option("q", HelpText = "Quiet Mode")]
        public bool QuietSwitch { get; set; }

        /// <summary>
        /// Parse --PDL command line option
        /// </summary>
        [Option("pdl", HelpText = "printer language")]
        public string PDLType { get; set; }

        /// <summary>
        /// Parse --forcepdl command line option
        /// </summary>
        [Option("forcepdl", HelpText = "Update PDL even if Bi-Di failure occurs")]
        public bool PDLTypeForce { get; set; }

        /// <summary>
        /// Parse --bidi command line option
        /// </summary>
        [Option("bidi", HelpText = "Update printer configuration after printer install")]
        public bool BidiSwitch { get; set; }

        /// <summary>
        /// Parse --skipcert. Its value reaches Options.SkipCert only when the install verb gets
        /// past INF resolution and is not an upgrade.
        /// </summary>
        [Option("skipcert", HelpText = "Skips the IXVEVO certificate installation for Windows 11")]
        public bool SkipCert { get; set; }
    }


    /// <summary>
    /// Defines the option variables for Update verb
    /// </summary>
    public class UpdateOptions
    {
        /// <summary>
        /// Parse --cfg command line option
        /// </summary>
        [Option("cfg", HelpText = "Path to the cfg file.")]
        public string CFGFileName { get; set; }

        /// <summary>
        /// Parse -n command line option
        /// </summary>
        [Option('n', Required = true, HelpText = "Queue Name to be used for the installation.")]
        public string QueueName { get; set; }

        /// <summary>
        /// Parse --bidi command line option
        /// </summary>
        [Option("bidi", HelpText = "Update printer configuration")]
        public bool BidiSwitch { get; set; }

        /// <summary>
        /// Parse --PDL command line option
        /// </summary>
        [Option("pdl", HelpText = "printer language")]
        public string PDLType { get; set; }

        /// <summary>
        /// Parse --forcepdl command line option
        /// </summary>
        [Option("forcepdl", HelpText = "printer language force to apply")]
        public bool PDLTypeForce { get; set; }
    }


    /// <summary>
    /// Defines the option variables for migration verb
    /// </summary>
    public class MigrationOptions
    {

        /// <summary>
        /// Parses -f command line option
        /// </summary>
        [Option('f', HelpText = "Path to the driver INF file.")]
        public string INFPath { get; set; }

        /// <summary>
        /// Parses -m command line option
        /// </summary>
        [Option('m', HelpText = "Migrate UPD Queues to SUPD Queues.")]
        public bool MigrationSwitch { get; set; }

        /// <summary>
        /// Parses -e or --export command line option
        /// </summary>
        [Option('e', "export", HelpText = "Export all UPD Queue properties.")]
        public bool ExportSwitch { get; set; }

        /// <summary>
        /// Parses -i or --import command line option
        /// </summary>
        [Option('i', "import", HelpText = "Import all UPD Queue properties to this machine.")]
        public bool ImportSwitch { get; set; }
    }


    /// <summary>
    /// Defines the option variables for removal verb
    /// </summary>
    public class RemovalOptions
    {
        /// <summary>
        /// Parse -d or --driver command line option
        /// </summary>
        [Option('d', "driver", HelpText = "Removes the specified driver.")]
        public string DriverName { get; set; }

        /// <summary>
        /// Parse -p or --printer command line option
        /// </summary>
        [Option('p', "printer", HelpText = "Removes the specified printer queue.")]
        public string QueueName { get; set; }

        /// <summary>
        /// Parse --infremove command line option
        /// </summary>
        [Option("infremove", HelpText = "Removes the specified driver from the driverstore")]
        public bool InfRemoveSwitch { get; set; }
    }


    /// <summary>
    /// Defines the option variables for Csv verb
    /// </summary>
    public class CsvOptions
    {
        /// <summary>
        /// Parse -i or --installcsv command line option
        /// </summary>
        [Option('i', "installcsv", HelpText = "Provide the csv file path for installation")]
        public string InstallCsv { get; set; }

        /// <summary>
        /// Parse -m or --migratecsv command line option
        /// </summary>
        [Option('m',"migratecsv" , HelpText = "Provide the csv file path for Migration")]
        public string MigrateCsv { get; set; }

        /// <summary>
        /// Parse -u or --updatecsv command line option
        /// </summary>
        [Option('u', "updatecsv", HelpText = "Provide the csv file path for Updation")]
        public string UpdateCsv { get; set; }

        /// <summary>
        /// Parse --q command line option
        /// </summary>
        [Option("q", HelpText = "Quiet Mode")]
        public bool QuietSwitch { get; set; }

    }

    /// <summary>
    /// Root object given to the parser. Its VerbOption properties map verb names to sub-option
    /// classes, and its boolean properties hold results that VPopulateOptionsInfo sets after
    /// parsing. Call VPopulateOptionsInfo before reading any flag, or every flag reads false.
    /// </summary>
    public class Options
    {
        /// <summary>
        /// Sets the result flags to false. Flags not listed here, such as PreConfigState or the csv
        /// flags, are false by default as bool auto-properties.
        /// </summary>
        public Options()
        {
            InstallState = false;
            ShareNameSwitch = false;
            QueueNameSwitch = false;
            InfSwitch = false;
            PortTypeSwitch = false;
            PortNameSwitch = false;
            PortAddressSwitch = false;
            Help = false;
            RemovalDriverNameSwitch = false;
            RemovalQueueNameSwitch = false;
            CommentSwitch = false;
            LocationSwitch = false;
            DriverNameSwitch = false;
            SNMPPortNo = false;
            LogFilePath = false;
            PDLTypeSwitch = false;
            PDLTypeForceSwitch = false;
            Bidi = false;
            DisableAnalytics = false;
            DisableSNMPEnable = false;
            SkipCert = false;

        }

        /// <summary>
        /// Parse install command 
        /// </summary>
        [VerbOption("install", HelpText = "Used for Installation.")]
        public InstallationOptions Install { get; set; }

        /// <summary>
        /// Parse update command
        /// </summary>
        [VerbOption("update", HelpText = "Used to update a Queue with preconfigurations settings.")]
        public UpdateOptions Update { get; set; }

        /// <summary>
        /// Parse migrate command
        /// </summary>
        [VerbOption("migrate", HelpText = "Used for Migration.")]
        public MigrationOptions Migrate { get; set; }

        /// <summary>
        /// Parse removal command
        /// </summary>
        [VerbOption("remove", HelpText = "Used for Removal.")]
        public RemovalOptions Remove { get; set; }

        /// <summary>
        /// Parse csv command 
        /// </summary>
        [VerbOption("csv", HelpText = "Read details from csv")]
        public CsvOptions FetchFromCsv { get; set; }

        /// <summary>
        ///  Parse help verb
        /// </summary>
        [HelpVerbOption]
        public string GetUsage(string verb)
        {

            // Records that help text was requested, so a caller can tell this run apart from one
            // that parsed a working verb.
            Help = true;

            // AddDashesToOption makes options show as -f or --share in the help listing.
            var result = new HelpText
            {
                AdditionalNewLineAfterOption = true,
                AddDashesToOption = true
            };
            result.AddPreOptionsLine("Usage:");

            // Verb matching is case-sensitive, so "Install", an unknown verb or a null verb all
            // fall through to the general listing at the end.
            if (!string.IsNullOrEmpty(verb) && verb.Equals("install"))
            {
                result.AddPreOptionsLine("1. HPPrintManagement.exe install --port <Port Name/IP Address>");
                result.AddPreOptionsLine("2. HPPrintManagement.exe install -f <INF File Path> --port <Port Name/IP Address>");
                result.AddPreOptionsLine("3. HPPrintManagement.exe install --infstage");
                result.AddPreOptionsLine("4. HPPrintManagement.exe install --adddriver");
                result.AddPreOptionsLine("5. HPPrintManagement.exe install --port <Port Name/IP Address> -n <Queue Name> --nd");
                result.AddPreOptionsLine("6. HPPrintManagement.exe install --port <Port Name/IP Address> --share <Share Name>");
                result.AddPreOptionsLine("7. HPPrintManagement.exe install --upgrade");
                // The leading newline puts a blank line between the usage examples and the option
                // table.
                result.AddPreOptionsLine("\nOptions corresponding to install:");
                // AddOptions reads the Option attributes from a fresh instance, so the letters,
                // long names and HelpText shown come from the attributes on InstallationOptions.
                result.AddOptions(new InstallationOptions());
            }
            else if (!string.IsNullOrEmpty(verb) && verb.Equals("migrate"))
            {
                result.AddPreOptionsLine("1. HPPrintManagement.exe migrate -f <INF File Path> -m");
                result.AddPreOptionsLine("\nOptions corresponding to migrate:");
                result.AddOptions(new MigrationOptions());
            }

            else if (!string.IsNullOrEmpty(verb) && verb.Equals("remove"))
            {
                result.AddPreOptionsLine("1. HPPrintManagement.exe remove -p <Queue Name>");
                result.AddPreOptionsLine("2. HPPrintManagement.exe remove -d <Driver Name>");
                result.AddPreOptionsLine("3. HPPrintManagement.exe remove -d <Driver Name> --infremove");
                result.AddPreOptionsLine("\nOptions corresponding to remove:");
                result.AddOptions(new RemovalOptions());
            }
            else if (!string.IsNullOrEmpty(verb) && verb.Equals("update"))
            {
                result.AddPreOptionsLine("1. HPPrintManagement.exe update -n <Queue Name> --cfg <CFGFilename>");
                result.AddPreOptionsLine("2. HPPrintManagement.exe update -n <Queue Name>");
                result.AddPreOptionsLine("3. HPPrintManagement.exe update -n <Queue Name> --pdl \"PS\" ");
                result.AddPreOptionsLine("4. HPPrintManagement.exe update -n <Queue Name> --pdl \"PS\" --forcepdl");
                // Same pattern as the other verbs: examples first, then the option table built
                // from UpdateOptions' attributes.
                result.AddOptions(new UpdateOptions());
            }
            else if (!string.IsNullOrEmpty(verb) && verb.Equals("csv"))
            {
                result.AddPreOptionsLine("1. HPPrintManagement.exe csv -i <InstallCsvPath>");
                result.AddPreOptionsLine("2. HPPrintManagement.exe csv -m <MigrationCsvPath>");
                result.AddPreOptionsLine("3. HPPrintManagement.exe csv -u <UpdateCsvPath>");
                result.AddOptions(new CsvOptions()); 
            }
            else
            {
                // Dashes are turned off here because this listing shows verb names, not options.
                result.AddDashesToOption = false;
                result.AddPreOptionsLine("1. HPPrintManagement.exe install --help (Help for install)");
                result.AddPreOptionsLine("2. HPPrintManagement.exe migrate --help (Help for migrate)");
                result.AddPreOptionsLine("3. HPPrintManagement.exe remove --help (Help for removal)");
                result.AddPreOptionsLine("4. HPPrintManagement.exe update --help (Help for update)");
                // Passing this lists the VerbOption properties of Options, meaning the verbs and
                // their HelpText.
                result.AddOptions(this);
            }
            return result;
        }

        /// <summary>
        /// To resolve the Inf path given by the user
        /// </summary>
        /// <param name="infPath"></param>
        /// <returns></returns>
        public string ResolveInfFilepath(string infPath)
        {
            // Stays null when the input is blank or the file is missing, and the caller treats
            // null as "no usable INF".
            string infDirectoryPath = null;
            String fullInfPath = null;
            if (!string.IsNullOrWhiteSpace(infPath))
            {
                // A relative path is resolved against the current working directory. For example,
                // drivers\a.inf run from C:\work becomes C:\work\drivers\a.inf, and the method
                // returns C:\work\drivers.
                fullInfPath = System.IO.Path.GetFullPath(infPath);
                if (System.IO.File.Exists(fullInfPath))
                {
                    infDirectoryPath = System.IO.Path.GetDirectoryName(fullInfPath);
                }
                else
                {
                    // VPopulateOptionsInfo sets InstallState to true just before calling this
                    // method, so this reset is the value that survives for a missing file.
                    InstallState = false;
                    Console.WriteLine("Specified file does not exist on the machine.");
                    logger.Error("Specified file does not exist on the machine.");
                }
            }
            return infDirectoryPath;
        }

        /// <summary>
        ///  Populate the command line options to the corresponding option variables
        /// </summary>
        /// <param name="cmdLineParameters"></param>
        public void VPopulateOptionsInfo(string[] cmdLineParameters, Boolean migrate = false)
        {
            // Both stay null unless the parser's callback runs, and each verb branch below checks
            // for that.
            string invokedVerb = null;
            object invokedVerbInstance = null;

            // When parsing fails, nothing is assigned and every flag stays at its constructor
            // value. On success, the lambda receives the verb name and the sub-option instance the
            // parser created for it.
            if (Parser.Default.ParseArguments(cmdLineParameters, this,
            (verb, subOptions) =>
            {
                // if parsing succeeds the verb name and matched instance 
                // will be passed onto to this action handler.
                invokedVerb = verb;
                invokedVerbInstance = subOptions;
            }))
            {
                // Each branch casts invokedVerbInstance to the class that belongs to its verb. The
                // verb string and the instance come from the same callback, so they always match.
                if ((!string.IsNullOrEmpty(invokedVerb)) && (invokedVerb.Equals("install")) && (invokedVerbInstance != null))
                {
                    // InstallState starts true here. Every later install check can only clear it,
                    // so it ends true only when no check failed.
                    Install = (InstallationOptions)(invokedVerbInstance);
                    InstallState = true;
                    // INFPath is replaced by its directory, not the file path. Without -f the
                    // working folder stands for it. A -f naming a missing file becomes null, and
                    // InstallState is then false.
                    Install.INFPath = string.IsNullOrWhiteSpace(Install.INFPath) ? System.IO.Directory.GetCurrentDirectory() : ResolveInfFilepath(Install.INFPath);
                    // An empty INFPath means ResolveInfFilepath returned null for a missing file.
                    // In that case no other install flag, including quiet mode, is set.
                    if (!string.IsNullOrEmpty(Install.INFPath))
                    {
                        InfSwitch = true;
                        // With -u the method returns at once, so none of the port, queue, PDL,
                        // cfg, quiet or skip-cert flags below are set for an upgrade.
                        if (Install.UpgradeSwitch)
                        {
                            return;
                        }
                        // Staging only (-i) skips all queue and port handling. The quiet and
                        // skip-cert checks after this block still apply.
                        if (!Install.InfStageSwitch)
                        {
                            if (string.IsNullOrWhiteSpace(Install.PortName) && (!string.IsNullOrEmpty(Install.PortAddress)))
                            {
                                Install.PortName = Install.PortAddress;
                            }
                            if (!string.IsNullOrEmpty(Install.PortAddress))
                            {
                                PortAddressSwitch = true;
                            }
                            if (!string.IsNullOrEmpty(Install.PortName))
                            {
                                PortNameSwitch = true;
                            }
                            if (!string.IsNullOrEmpty(Install.PortType))
                            {
                                // The first pass accepts any port type that contains one of these
                                // names, ignoring case. For example, "tcp" and "TCPIP" both set
                                // PortTypeSwitch.
                                var ports = new[] { "WSD", "TCP", "Local" };
                                foreach (var port in ports)
                                {
                                    if (Install.PortType.IndexOf(port, StringComparison.OrdinalIgnoreCase) >= 0)
                                    {
                                        PortTypeSwitch = true;
                                        break;
                                    }
                                }
                                if (PortTypeSwitch)
                                {
                                    // When migrate is true, a recognised port type is accepted
                                    // without checking for an address or port name.
                                    if (!migrate)
                                    {
                                        // TCP and WSD ports need an address (-a). Without one,
                                        // InstallState turns false.
                                        if (Install.PortType.Equals("TCP", StringComparison.OrdinalIgnoreCase) || Install.PortType.Equals("WSD", StringComparison.OrdinalIgnoreCase))
                                        {
                                            if (PortAddressSwitch)
                                            { 
                                                logger.Info(string.Format("installing for {0} with address {1}", Install.PortType, Install.PortAddress));
                                            }
                                            else
                                            {
                                                Console.WriteLine("specify either HostName or IPAddress (-a <PortAddress>)");
                                                InstallState = false;
                                            }
                                        }
                                        else if (Install.PortType.Equals("Local", StringComparison.OrdinalIgnoreCase))
                                        {
                                            // A Local port needs a port name, which may come from
                                            // -p or from the -a fallback above.
                                            if (PortNameSwitch)
                                            {
                                                logger.Info(string.Format("installing for {0} with port name {1}", Install.PortType, Install.PortName));
                                            }
                                            else
                                            {
                                                Console.WriteLine("specify portname (-p <PortName>).");

                                                InstallState = false;
                                            }
                                        }
                                        else
                                        {
                                            // Reached when the type contained a known name but did
                                            // not equal one exactly. For example, "TCPIP" passes
                                            // the first pass but matches none of TCP, WSD or Local
                                            // here.
                                            Console.WriteLine("Invalid Port Type. TCP, WSD, or Local are the allowed Port Types.");
                                            InstallState = false;
                                        }
                                    }
                                }
                                else
                                {
                                    // No known name appears anywhere in the type string, for
                                    // example "USB".
                                    Console.WriteLine("Invalid Port Type. TCP, WSD, or Local are the allowed Port Types.");
                                    InstallState = false;
                                }
                            }
                            // The flags below only record whether each value was given. The values
                            // themselves stay in Install for the caller.
                            if (!string.IsNullOrEmpty(Install.QueueName))
                            {
                                QueueNameSwitch = true;
                            }

                            if (!string.IsNullOrEmpty(Install.CommentSwitch))
                            {
                                CommentSwitch = true;
                            }

                            if (!string.IsNullOrEmpty(Install.LocationSwitch))
                            {
                                LocationSwitch = true;
                            }

                            if (!string.IsNullOrEmpty(Install.DriverNameSwitch))
                            {
                                DriverNameSwitch = true;
                            }

                            if (!string.IsNullOrEmpty(Install.SNMPComNameSwitch))
                            {
                                SNMPComNameSwitch = true;
                            }

                            // This presence flag is replaced at the later PDL check by the result
                            // of IsValidPDL.
                            if (!string.IsNullOrEmpty(Install.PDLType))
                            {
                                PDLTypeSwitch = true;
                            }

                            if (Install.PDLTypeForce)
                            {
                                PDLTypeForceSwitch = true;
                            }

                            // The port number is checked here, and SNMPPortNo is set only for a
                            // positive int.
                            if (!string.IsNullOrEmpty(Install.SNMPPortNo))
                            {
                                // Non-numeric text, a number above int.MaxValue, zero or a
                                // negative number leaves SNMPPortNo false.
                                if (int.TryParse(Install.SNMPPortNo, out int portNo) && portNo > 0)
                                {
                                    SNMPPortNo = true;
                                }
                            }

                            if (!string.IsNullOrEmpty(Install.LogFilePath))
                            {
                                LogFilePath = true;
                            }

                            if (Install.BidiSwitch)
                            {
                                Bidi = true;
                            }

                            // Without --cfg, a cfg file with a fixed name in the current working
                            // directory is used when it exists. Its full path is written into
                            // Install.CFGFileName so callers read one place either way.
                            if (!string.IsNullOrEmpty(Install.CFGFileName))
                            {
                                PreConfigState = true;
                            }

                            else if (System.IO.File.Exists(System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "hpgstp.cfg")))
                            {
                                Install.CFGFileName = System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "hpgstp.cfg");
                                PreConfigState = true;
                            }
                            // An invalid PDL clears PDLTypeSwitch and InstallState. For a valid
                            // one, --forcepdl is honoured only here, overwriting the earlier
                            // presence-based PDLTypeForceSwitch.
                            if (!string.IsNullOrEmpty(Install.PDLType))
                            {
                                PDLTypeSwitch = IsValidPDL(Install.PDLType);
                                if (PDLTypeSwitch)
                                {
                                    PDLTypeForceSwitch = Install.PDLTypeForce;
                                }
                                else
                                {
                                    Console.WriteLine("Invalid PDL Type. PCL3, PCL6, PCLMS or PS are the allowed printer language Types.");
                                    InstallState = false;
                                }
                            }
                            // The share name is only recorded as present. It is not checked
                            // against anything here.
                            if (!string.IsNullOrEmpty(Install.ShareName))
                            {
                                ShareNameSwitch = true;
                            }
                        }
                        // Swapping Console.Out for TextWriter.Null silences all later
                        // Console.WriteLine output in the process. Messages printed above, such as
                        // an invalid port type, have already been written.
                        if (Install.QuietSwitch)
                        {
                            Console.SetOut(System.IO.TextWriter.Null);
                        }
                        if (Install.SkipCert)
                        {
                            SkipCert = true;
                        }
                    }
                }
                else if ((!string.IsNullOrEmpty(invokedVerb)) && (invokedVerb.Equals("update")) && (invokedVerbInstance != null))
                {
                    // Update gets no InstallState handling. Its flags alone tell the caller what
                    // to do.
                    Update = (UpdateOptions)(invokedVerbInstance);
                    if (!string.IsNullOrEmpty(Update.QueueName))
                    {
                        QueueNameSwitch = true;
                    }
                    if (!string.IsNullOrEmpty(Update.CFGFileName))
                    {
                        PreConfigState = true;
                    }
                    if (Update.BidiSwitch)
                    {
                        Bidi = true;
                    }

                    if (!string.IsNullOrEmpty(Update.PDLType))
                    {
                        // Same contains-based PDL check as install. Here an invalid PDL only
                        // prints a message and leaves PDLTypeSwitch false.
                        PDLTypeSwitch = IsValidPDL(Update.PDLType);
                        if (PDLTypeSwitch)
                        {
                            PDLTypeForceSwitch = Update.PDLTypeForce;
                        }
                        else
                        {
                            Console.WriteLine("Invalid PDL Type. PCL3, PCL6, PCLMS or PS are the allowed printer language Types.");
                        }
                    }

                    // A queue name plus at least one action (bidi, a valid PDL, or a cfg file) is
                    // required. For example, -n Q --pdl PCL5 alone fails, because PCL5 is not a
                    // valid PDL and no other action was given.
                    if (!((Bidi || PDLTypeSwitch || PreConfigState) && QueueNameSwitch))
                    {
                        Console.WriteLine("Please provide a valid option.");
                        logger.Error("Please provide a valid option.");
                        return;
                    }
                }
                else if ((!string.IsNullOrEmpty(invokedVerb)) && (invokedVerb.Equals("migrate")) && (invokedVerbInstance != null))
                {
                    // Migrate must get exactly one of -m, --export or --import. Zero or two or
                    // more print a message and set Migrate back to null.
                    Migrate = (MigrationOptions)(invokedVerbInstance);
                    // The non-short-circuit & evaluates all three operands. The result is the same
                    // as with &&, since every operand is a plain bool read.
                    if ((!Migrate.MigrationSwitch) & (!Migrate.ExportSwitch) & (!Migrate.ImportSwitch))
                    {
                        Console.WriteLine("Atleast one of of \"-m\", \"--export\", \"--import\" switch required.");
                        Migrate = null;
                        return;
                    }
                    // Checks every pair, so any two or all three switches together are rejected.
                    if ((Migrate.MigrationSwitch && Migrate.ExportSwitch) || (Migrate.MigrationSwitch && Migrate.ImportSwitch) || (Migrate.ExportSwitch && Migrate.ImportSwitch))
                    {
                        Console.WriteLine("More than one of \"-m\", \"--export\", \"--import\" switch not allowed");
                        Migrate = null;
                        return;
                    }
                    // -f for migrate is stored as given. Unlike install, it is not resolved to a
                    // directory or checked for existence.
                    if (!string.IsNullOrEmpty(Migrate.INFPath))
                    {
                        InfSwitch = true;
                    }
                }
                else if ((!string.IsNullOrEmpty(invokedVerb)) && (invokedVerb.Equals("remove")) && (invokedVerbInstance != null))
                {
                    // Remove needs exactly one of -p (queue) or -d (driver). Both or neither set
                    // Remove to null and print the reason. --infremove is left in Remove for the
                    // caller and has no flag of its own.
                    Remove = (RemovalOptions)(invokedVerbInstance);
                    if (!string.IsNullOrEmpty(Remove.QueueName) & !string.IsNullOrEmpty(Remove.DriverName))
                    {
                        Remove = null;
                        Console.WriteLine("Only one of \"-p\" , \"-d\" switch is allowed.");
                        return;
                    }
                    else if (!string.IsNullOrEmpty(Remove.QueueName))
                    {
                        RemovalQueueNameSwitch = true;
                    }
                    else if (!string.IsNullOrEmpty(Remove.DriverName))
                    {
                        RemovalDriverNameSwitch = true;
                    }
                    else
                    {
                        Remove = null;
                        Console.WriteLine("One of -p or -d is a required parameter.");
                        return;
                    }

                }
                else if ((!string.IsNullOrEmpty(invokedVerb)) && (invokedVerb.Equals("csv")) && (invokedVerbInstance != null))
                {
                    // Quiet mode is applied first, so nothing in this branch prints after it.
                    FetchFromCsv = (CsvOptions)(invokedVerbInstance);

                    if (FetchFromCsv.QuietSwitch)
                    {
                       Console.SetOut(System.IO.TextWriter.Null);
                    }
                    // Only the first non-empty path sets a flag, in the order install, migrate,
                    // update. For example, -i a.csv -u b.csv sets only InstallCsv.
                    if (!string.IsNullOrEmpty(FetchFromCsv.InstallCsv))
                    {
                        InstallCsv = true;
                    }
                    else if (!string.IsNullOrEmpty(FetchFromCsv.MigrateCsv))
                    {
                        MigrateCsv = true;
                    }
                    else if (!string.IsNullOrEmpty(FetchFromCsv.UpdateCsv))
                    {
                        UpdateCsv = true;
                    }
                 }
            }
        }

        /// <summary>
        /// Check whether the specified PDL is valid
        /// </summary> 
        /// <param name="pdl">user given PDL</param>
        /// <returns>Returns true, if the pdl is valid</returns>
        private bool IsValidPDL(string pdl)
        {
            // Returns true when any supported name appears inside pdl, ignoring case. For example,
            // "ps" and "pcl6" pass, while "PCL5" contains none of the four names and fails. A null
            // pdl would throw, but both callers pass only non-empty strings.
            bool valid = false;
            foreach (var insPdl in SupportedPDLs)
            {
                if (pdl.IndexOf(insPdl, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    valid = true;
                    break;
                }
            }
            return valid;
        }

        /// <summary>
        /// True when a usable INF source was found: for install, a resolved directory; for migrate,
        /// any non-empty -f.
        /// </summary>
        public bool InfSwitch { get; set; }
        public bool PortNameSwitch { get; set; }
        public bool PortAddressSwitch { get; set; }
        public bool QueueNameSwitch { get; set; }
        public bool ShareNameSwitch { get; set; }
        /// <summary>
        /// True only for an install whose INF resolved and whose port and PDL checks all passed. It
        /// is never set for other verbs.
        /// </summary>
        public bool InstallState { get; set; }
        /// <summary>
        /// True once the port type contains a known name, even if the exact-match check later
        /// cleared InstallState.
        /// </summary>
        public bool PortTypeSwitch { get; set; }
        public bool Help { get; set; }
        public bool RemovalDriverNameSwitch { get; set; }
        public bool PDLTypeSwitch { get; set; }
        public bool PDLTypeForceSwitch { get; set; }
        public bool RemovalQueueNameSwitch { get; set; }
        /// <summary>
        /// True when a cfg file was given, or for install when the default cfg file exists in the
        /// working folder.
        /// </summary>
        public bool PreConfigState { get; set; }
        public bool CommentSwitch { get; set; }
        public bool LocationSwitch { get; set; }
        public bool DriverNameSwitch { get; set; }
        public bool SNMPComNameSwitch { get; set; }
        /// <summary>
        /// A flag, not the number: true only when --portnum parsed as a positive int. The number
        /// itself stays in Install.SNMPPortNo.
        /// </summary>
        public bool SNMPPortNo { get; set; }
        /// <summary>
        /// A flag for whether --log was given. The path itself stays in Install.LogFilePath.
        /// </summary>
        public bool LogFilePath { get; set; }
        public bool InstallCsv { get; set; }
        public bool MigrateCsv { get; set; }
        public bool UpdateCsv { get; set; }
        /// <summary>
        /// IsValidPDL does a case-insensitive contains match against these entries. Changing them
        /// changes which --pdl values are accepted, and the printed error message lists them
        /// separately.
        /// </summary>
        public string[] SupportedPDLs = { "PCL3", "PCL6", "PCLmS", "PS"};
        public bool Bidi { get; set; }
        public bool DisableAnalytics { get; set; }

        public bool DisableSNMPEnable { get; set; }
        public bool SkipCert { get; set; }

    }
}
