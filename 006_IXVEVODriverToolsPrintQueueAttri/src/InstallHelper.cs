/*
 * Migrates printer queues by driving PowerShell printer cmdlets and an installer library, and can
 * also save queue state to files and restore it later. An install run prunes the shared
 * FindQAttributes.PrinterDict and DriverList to the queues the user picks, caches their print
 * tickets, and installs a randomly named temporary queue for each. It then restarts the spooler,
 * removes the originals, and renames each temporary queue back to its original name with its
 * properties, print ticket and pre-config settings. Temporary names are matched to queues only by
 * position, so InstallPrinter and SetPrinter must walk PrinterDict in the same order with no
 * change to it in between.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management.Automation;
using IXVEVO.Driver.Tools.PowershellCmdProcessor;
using IXVEVO.Driver.Tools.PrintManagementLib;

namespace IXVEVO.Driver.Tools.PrintQueueAttributes
{


    /// <summary>
    /// Holds the state that the migration steps share: the temporary queue names, the pre-config
    /// features per queue and the caller's options. The three public fields at the end carry the
    /// print ticket helper, the command generator and the PowerShell runner that the steps call.
    /// </summary>
    public class InstallHelper
    {
        /// <summary>
        /// Temporary queue names in the order InstallPrinter visited PrinterDict. SetPrinter reads
        /// them back by index, so the list only lines up with PrinterDict when a single
        /// InstallPrinter pass over the same dictionary filled it.
        /// </summary>
        private List<string> Qlist = new List<string>();
        /// <summary>
        /// Maps queue name to the pre-config features found for it. It is null until
        /// GetPreConfigSettings or the import path assigns it, and ApplyPreConfigSettings needs it
        /// assigned. Queues with no features get no entry.
        /// </summary>
        Dictionary<string, List<PrinterSettings.Feature>> QueuePreConfigFeatures;
        /// <summary>
        /// Options given by the caller. InstallPrinter copies their Migrate data into each
        /// per-queue installer options object and adds their INF path when InfSwitch is set.
        /// </summary>
        PrintManagementLib.Options optionsInfo;

        public InstallHelper(PrintManagementLib.Options optionsInfo)
        {
            this.optionsInfo = optionsInfo;
            // The command generator field is not created here; InstallPrinter builds it, or a
            // caller assigns it, before SetPrinter or WaitForPrintContract use it.
            objPowershell = new PowerShellExecutor();
            PrintTicketHelperObj = new PrintTicketHelper();
        }

        /// <summary>
        /// Runs the full in-place migration and returns errcodesucc only when every step up to
        /// applying print tickets succeeds. Passing csv true skips the interactive selection, so
        /// every queue already in PrinterDict is migrated.
        /// </summary>
        public int InitializeInstall(bool csv)
        {
            logger.Info("Initializing Install of printer Queues", "InitializeInstall", 49);

            int result = InstallerConstants.errcodefail;
            Collection<PSObject> output = new Collection<PSObject>();

            //Load feature map before copy operation
            UPDTOChallisMapper.loadFeatureMap();
            // The feature and option maps are loaded before any settings are read or applied, and
            // cleared before returning, so each run starts from freshly loaded static maps.
            FeatureMapper.loadFeatureMap();
            FeatureMapper.loadOptionMap();

            bool skipSelectiveMigration = false;
            if (!csv)
            {
                //Selective Migrtion : Select which queues to migrate
                while (!skipSelectiveMigration)
                {
                    // SelectiveMigration returns false on any bad input, so the prompt repeats
                    // until a valid selection has pruned PrinterDict.
                    skipSelectiveMigration = SelectiveMigration();
                }
            }

            //Find any Pre-Config Print settings for selected Queues
            GetPreConfigSettings();

            //create print ticket folder
            PrintTicketHelperObj.CreatePTFolder(InstallerConstants.MigrationPTFolder);
            // Print tickets are cached for the selected queues before any queue is touched. If
            // caching fails, nothing is installed or removed, and the folder is still cleaned up
            // below.
            if (PrintTicketHelperObj.CachePTForQueue(FindQAttributes.PrinterDict))
            {

                Console.WriteLine(ResourceStrings.ResourceManager.GetString("BeginMigration"));

                logger.Info("BeginMigration", "InitializeInstall", 77);
                if (InstallPrinter())
                {
                    // The spooler restart result is not checked; the following steps run whatever
                    // it returns.
                    objPowershell.VExecute("restart-service -Name Spooler -Force", false, out output);
                    // Short-circuit order matters here. The originals must be gone before
                    // SetPrinter renames each temporary queue to the original name, since that
                    // name would otherwise still be taken. Print tickets are applied after the
                    // rename because they are looked up by the original queue names. A failure at
                    // any step stops the later ones and leaves result at errcodefail.
                    if (RemovePrinter() && SetPrinter() && PrintTicketHelperObj.ApplyPTOnQueue(FindQAttributes.PrinterDict))
                    {
                        ApplyPreConfigSettings();
                        result = InstallerConstants.errcodesucc;
                    }
                }
            }
            // Cleanup runs on success and failure alike, since every branch above falls through to
            // it.
            PrintTicketHelperObj.CleanupPTFolder();

            UPDTOChallisMapper.ClearMap();
            FeatureMapper.featureMap.Clear();
            FeatureMapper.optionMap.Clear();
            return result;
        }


        /// <summary>
        /// Saves state for a later import. It prompts for the queues to keep, writes pre-config
        /// features to XML if any were found, and caches print tickets in the current directory.
        /// Success depends only on the print ticket caching; no queue is installed or removed.
        /// </summary>
        public int InitializeExport()
        {
            logger.Info("Initializing Export of printer Queues.", "InitializeExport", 113);

            int result = InstallerConstants.errcodefail;

            UPDTOChallisMapper.loadFeatureMap();

            //Selective Migrtion : Select which queues to migrate
            bool skipSelectiveMigration = false;
            while (!skipSelectiveMigration)
            {
                skipSelectiveMigration = SelectiveMigration();
            }
            //Find any Pre-Config Print settings for selected Queues and write them in XML file.
            GetPreConfigSettings();
            XMLHelper objXMLHelper = new XMLHelper();
            // The XML file is written only when at least one selected queue has pre-config
            // features.
            if (QueuePreConfigFeatures.Count != 0)
            { objXMLHelper.WritePreConfigFeaturesToXML(QueuePreConfigFeatures); }

            // InCurrentDirectory makes the print ticket helper work in the current directory,
            // which InitializeImportInstall also selects when it applies the tickets.
            PrintTicketHelperObj.InCurrentDirectory = true;
            PrintTicketHelperObj.CreatePTFolder(InstallerConstants.MigrationPTFolder);
            if (PrintTicketHelperObj.CachePTForQueue(FindQAttributes.PrinterDict))
            {
                result = InstallerConstants.errcodesucc;
            }
            // Only the map loaded above is cleared here; the feature and option maps are not
            // loaded on this path.
            UPDTOChallisMapper.ClearMap();
            return result;
        }


        /// <summary>
        /// Restores queues from an earlier export. It reads pre-config features from XML, installs
        /// temporary queues (adding TCP port addresses), renames them and sets their properties,
        /// then applies print tickets and pre-config settings. Unlike InitializeInstall there is no
        /// selection prompt, no spooler restart and no removal of existing queues, and PrinterDict
        /// is used as it stands.
        /// </summary>
        public int InitializeImportInstall()
        {
            logger.Info("Initializing Import of printer Queues.", "InitializeImportInstall", 150);

            Console.WriteLine("Importing all Print Queues and settings to this machine...");
            int result = InstallerConstants.errcodefail;

            FeatureMapper.loadFeatureMap();
            FeatureMapper.loadOptionMap();

            XMLHelper objXMLHelper = new XMLHelper();
            // This replaces the features that GetPreConfigSettings would otherwise collect, so
            // ApplyPreConfigSettings below uses the exported ones.
            QueuePreConfigFeatures = objXMLHelper.FindPreConfigFeaturesFromXML();
            PrintTicketHelperObj.InCurrentDirectory = true;

            // Passing true makes InstallPrinter add each TCP queue's PortAddress to the install
            // arguments and fail if that attribute is missing.
            if (InstallPrinter(true) && SetPrinter() && PrintTicketHelperObj.ApplyPTOnQueue(FindQAttributes.PrinterDict))
            {
                ApplyPreConfigSettings();
                result = InstallerConstants.errcodesucc;
            }
            FeatureMapper.featureMap.Clear();
            FeatureMapper.optionMap.Clear();
            return result;
        }



        /// <summary>
        /// Rebuilds QueuePreConfigFeatures from scratch for the queues currently in PrinterDict, so
        /// it must run after selection has pruned the dictionary. Queues that yield no features are
        /// left out rather than stored with an empty list.
        /// </summary>
        public void GetPreConfigSettings()
        {
            Console.WriteLine("Collecting all Pre-Config features for selected queues...");
            logger.Info("Collecting all Pre-Config features from Registry", "GetPreConfigSettings", 186);

            QueuePreConfigFeatures = new Dictionary<string, List<PrinterSettings.Feature>>();

            foreach (var printer in FindQAttributes.PrinterDict)
            {
                PreConfigSettings preConfigObj = new PreConfigSettings();

                preConfigObj.FindAllPreConfigFeatures(printer.Key);
                if (preConfigObj.PreConfigFeatures.Count() != 0)
                {
                    QueuePreConfigFeatures.Add(printer.Key, preConfigObj.PreConfigFeatures);
                }
            }

            if (QueuePreConfigFeatures.Count == 0)
            {
                Console.WriteLine("No Pre-Config settings found for any queue.");
                logger.Info("No Pre-Config settings found for any queue.", "GetPreConfigSettings", 203);
            }
        }


        /// <summary>
        /// For each queue, sorts its features by FeatureType into a printing list and a physical
        /// list, and also copies locked printing features into a lock list. It then applies
        /// physical settings, printing settings and locks in that order. Features of any other type
        /// are ignored. Example: a printing feature with IsLocked 1 goes into both PrintingSettings
        /// and LockOnfeatures, so it is passed to ApplyPrintingSettings and again to
        /// ApplyLockOnFeatures.
        /// </summary>
        public void ApplyPreConfigSettings()
        {
            if (QueuePreConfigFeatures.Count != 0)
            {
                foreach (var Qfeatures in QueuePreConfigFeatures)
                {
                    Console.WriteLine("Applying Pre-config print settings for Queue: " + Qfeatures.Key);
                    logger.Info("Applying Pre-config print settings for Queue: " + Qfeatures.Key,"ApplyPreConfigSettings", 213);

                    List<PrinterSettings.Feature> PrintingSettings = new List<PrinterSettings.Feature>();
                    List<PrinterSettings.Feature> LockOnfeatures = new List<PrinterSettings.Feature>();
                    List<PrinterSettings.Feature> physicalFeatures = new List<PrinterSettings.Feature>();

                    foreach (PrinterSettings.Feature feature in Qfeatures.Value)
                    {
                        if (feature.FeatureType.Equals("printing"))
                        {
                            PrintingSettings.Add(feature);
                            if (feature.IsLocked == 1)
                            {
                                LockOnfeatures.Add(feature);
                            }
                        }
                        if (feature.FeatureType.Equals("physical"))
                        {
                            physicalFeatures.Add(feature);
                        }
                    }
                    // Console output is silenced while waiting and applying, and the saved writer
                    // is restored at the end of each queue's pass.
                    TextWriter orig_stdout = Console.Out;
                    Console.SetOut(System.IO.TextWriter.Null);
                    // For non-local ports this blocks for up to about a minute. Its loop only ends
                    // with retVal true, so the settings are applied after a match or a timeout
                    // alike.
                    if (WaitForPrintContract(Qfeatures.Key))
                    {
                        PrintManagementLib.PowerShellCommandGenerator objPowerShellCommandGenerator = new PrintManagementLib.PowerShellCommandGenerator();

                        if (physicalFeatures.Count != 0)
                        {
                            objPowerShellCommandGenerator.ApplyPhysicalSettings(physicalFeatures, Qfeatures.Key, null);
                        }
                        if (PrintingSettings.Count != 0)
                        {
                            objPowerShellCommandGenerator.ApplyPrintingSettings(PrintingSettings, LockOnfeatures, Qfeatures.Key);
                        }
                        // The locked features were already passed to ApplyPrintingSettings above;
                        // this call applies the locks themselves, and runs last.
                        if (LockOnfeatures.Count != 0)
                        {
                            objPowerShellCommandGenerator.ApplyLockOnFeatures(LockOnfeatures, Qfeatures.Key);
                        }
                    }
                    Console.SetOut(orig_stdout);
               }

            }
        }


        /// <summary>
        /// Installs one temporary queue per PrinterDict entry through the installer library, naming
        /// it "temp" plus a random non-negative int and recording the name in Qlist before the
        /// attempt. It returns false at the first queue that lacks PortName or PortType, gets
        /// rejected arguments, fails to install or throws; queues installed before that one remain.
        /// Example: PortName "P1", PortType "TCP" and importSwitch false give the arguments install
        /// --port P1 --porttype TCP -n temp123.
        /// </summary>
        public bool InstallPrinter(bool importSwitch =false)
        {
            // Seeded from the millisecond component of the current time, so the seed is between 0
            // and 999.
            Random random = new Random(DateTime.Now.Millisecond);
            int check;
            bool isFirstInstall = false;

            Console.WriteLine("Installing print queues ..");
            logger.Info("Installing print queues ..", "InstallPrinter", 266);
            foreach (KeyValuePair<string, Dictionary<string, string>> q in FindQAttributes.PrinterDict)
            {
                check = random.Next();
                string temp_printer = "temp" + check;
                // The name is recorded even if the install below fails, keeping Qlist
                // index-aligned with PrinterDict order for SetPrinter.
                Qlist.Add(temp_printer);

                TextWriter orig_stdout = Console.Out;
                try
                {
                    // Console output is silenced while the installer runs. The finally below
                    // restores orig_stdout on every return and exception.
                    Console.SetOut(System.IO.TextWriter.Null);

                    string portName = string.Empty;
                    string portType = string.Empty;
                    string portAddress = string.Empty;
                    if (!q.Value.TryGetValue("PortName", out portName))
                    {
                        logger.Error("Port Name attribute not found for Queuename: " + q.Key, "InstallPrinter", 283);
                        return false;
                    }
                    if (!q.Value.TryGetValue("PortType", out portType))
                    {
                        logger.Error("Port Type attribute not found for Queuename: " + q.Key, "InstallPrinter", 288);
                        return false;
                    }
                    // The port address is only required for TCP ports when importing; the in-place
                    // migration installs with the port name and type alone.
                    if (portType.Equals("TCP") & importSwitch)
                    {
                        if (!q.Value.TryGetValue("PortAddress", out portAddress))
                        {
                            logger.Error("Port Type attribute not found for PortAddress: " + q.Key, "InstallPrinter", 294);
                            return false;
                        }
                    }

                    List<string> cmdargs;
                    if (importSwitch && portType.Equals("TCP"))
                    {
                        cmdargs = new List<string>() { "install","--portaddress", portAddress, "--port", portName, "--porttype", portType, "-n", temp_printer };
                    }
                    else
                    {
                        cmdargs = new List<string>() { "install", "--port", portName, "--porttype", portType, "-n", temp_printer };
                    }
                    // With InfSwitch set, the INF path from the caller's options is passed after
                    // -f.
                    if (optionsInfo.InfSwitch)
                    {
                        cmdargs.Add("-f");
                        cmdargs.Add(optionsInfo.Migrate.INFPath);
                    }
                    var op = new PrintManagementLib.Options();
                    op.Migrate = optionsInfo.Migrate;
                    // VPopulateOptionsInfo parses the argument list into op. InstallState false
                    // means the arguments were rejected and the queue is not installed.
                    op.VPopulateOptionsInfo(cmdargs.ToArray(), true);
                    if (op.InstallState)
                    {
                        // A generator that existed before this call is reused for every queue. If
                        // none existed, the first queue creates one and sets isFirstInstall, after
                        // which each later queue in the same call gets a new generator built from
                        // its own options.
                        if (this.PowerShellCommandGenerator == null || isFirstInstall)
                        {
                            isFirstInstall = true;
                            this.PowerShellCommandGenerator = new PrintManagementLib.PowerShellCommandGenerator(op);
                        }


                        int result = PowerShellCommandGenerator.ProcessTheInstallation(true);
                        if (result == InstallerConstants.errcodefail)
                        {
                            // Output is restored before the error message so that it reaches the
                            // user; the finally restores it again harmlessly.
                            Console.SetOut(orig_stdout);
                            Console.WriteLine("Error Occurred during Installtion" + Environment.NewLine + "Migration Aborted!");
                            logger.Error("Error Occurred during Installtion.....Migration Aborted!", "InstallPrinter", 333);
                            return false;
                        }
                    }
                    else
                    {
                        Console.SetOut(orig_stdout);
                        Console.WriteLine("Error installing Queues..");
                        logger.Error("InstallState is false : Wrong installer arguments passed.", "InstallPrinter", 341);
                        return false;
                    }
                }
                catch (Exception e)
                {
                    // Any exception from argument handling or installation is logged and ends the
                    // loop with false; the finally still restores console output.
                    logger.Fatal("Installation Error", e, "InstallPrinter", 348);
                    return false;
                }
                finally
                {
                    Console.SetOut(orig_stdout);
                }
            }
            logger.Info("Installing Queues Completed", "InstallPrinter", 352);
            return true;
        }


        /// <summary>
        /// Removes every original queue in PrinterDict, then every driver in DriverList, using
        /// names escaped for a double-quoted PowerShell string. A failed queue removal stops at
        /// once with false. A failed driver removal is only reported and the loop goes on, so the
        /// method returns true once all queues are removed.
        /// </summary>
        public bool RemovePrinter()
        {
            logger.Info("Removing Old Queues", "RemovePrinter", 362);

            bool output = true;
            foreach (KeyValuePair<string, Dictionary<string, string>> printer in FindQAttributes.PrinterDict)
            {
                string cmdremove = "Remove-Printer -Name \"" + EscapePsString(printer.Key) + "\"";
                Collection<PSObject> result = new Collection<PSObject>();
                Console.WriteLine(ResourceStrings.ResourceManager.GetString("Removeprn") + printer.Key);
                output = objPowershell.VExecute(cmdremove, false, out result);
                if (output)
                {
                    Console.WriteLine(ResourceStrings.ResourceManager.GetString("Success"));
                }
                else
                {
                    Console.WriteLine(ResourceStrings.ResourceManager.GetString("ErrorRemoveprn"));
                    logger.Error("Error Removing queues", "RemovePrinter", 380);

                    return false;
                }
            }

            // Drivers are removed only after all queues. SelectiveMigration has already taken the
            // driver names of unselected queues out of DriverList.
            foreach (string drivername in FindQAttributes.DriverList)
            {
                string cmdremove = "Remove-PrinterDriver -Name \"" + EscapePsString(drivername) + "\"";
                Collection<PSObject> result = new Collection<PSObject>();
                Console.WriteLine(ResourceStrings.ResourceManager.GetString("Removedrv") + drivername);
                output = objPowershell.VExecute(cmdremove, false, out result);
                if (output)
                {
                    Console.WriteLine(ResourceStrings.ResourceManager.GetString("Success"));
                }
                else
                {
                    Console.WriteLine(ResourceStrings.ResourceManager.GetString("ErrorRemovedrv"));
                    logger.Error("Error Removing Printer Drivers", "RemovePrinter", 399);
                }
            }
            logger.Info("Old Queues Removed", "RemovePrinter", 404);
            return true;
        }

        /// <summary>
        /// For each queue in PrinterDict order, renames the temporary queue at the same Qlist
        /// position to the queue's original name. It then applies PortName, Shared, ShareName,
        /// Comment and Location in one Set-Printer call, sets UserDefinedPDL for queues in
        /// PSPrinterList, and calls updateConfiguration. A failed rename or Set-Printer returns
        /// false at once, leaving later queues with their temporary names.
        /// </summary>
        public bool SetPrinter()
        {

            PrintManagementLib.UpdateNow objUpdate = new PrintManagementLib.UpdateNow();
            logger.Info("Setting Printer Queue Properties", "SetPrinter", 416);
            int count = 0;
            Collection<PSObject> result = new Collection<PSObject>();
            foreach (KeyValuePair<string, Dictionary<string, string>> printer in FindQAttributes.PrinterDict)
            {
                // Position count pairs this queue with the temporary name InstallPrinter created
                // for it. Count advances only after a queue fully succeeds, and any failure
                // returns before the next lookup.
                string tempqname = Qlist[count];
                string printerport = string.Empty;
                string sharename = string.Empty;
                string cmdrename = string.Empty;
                string cmdSetprinter = string.Empty;
                string printersharedstate = string.Empty;
                string cmdcomment = string.Empty;
                string cmdlocation = string.Empty;
                bool isShared;
                Console.WriteLine(ResourceStrings.ResourceManager.GetString("ApplyProp") + printer.Key);

                //Rename printer
                cmdrename = "Rename-Printer -Name " + tempqname + " -NewName \"" + EscapePsString(printer.Key) + "\"";
                // The temporary name is "temp" plus digits, so it is used unquoted. The original
                // name is escaped and quoted because it may hold spaces or PowerShell special
                // characters.
                bool output = objPowershell.VExecute(cmdrename, false, out result);
                if (output)
                {
                    logger.Info("Renamed Printer.", "SetPrinter", 437);
                }
                else
                {
                    Console.WriteLine(ResourceStrings.ResourceManager.GetString("ErrorRename") + printer.Key);
                    logger.Error("Error Renaming Printer", "SetPrinter", 442);
                    return false;
                }

                //Find Properties to set
                foreach (KeyValuePair<string, string> propertyAndVal in printer.Value)
                {

                    // Each known attribute is taken from the queue's dictionary. Keys are compared
                    // exactly, case included, and unknown keys are ignored.
                    if (string.Compare(propertyAndVal.Key, "PortName") == 0)
                    {
                        printerport = propertyAndVal.Value;
                    }
                    if (string.Compare(propertyAndVal.Key, "Shared") == 0)
                    {
                        printersharedstate = propertyAndVal.Value;
                    }
                    if (string.Compare(propertyAndVal.Key, "ShareName") == 0)
                    {
                        sharename = propertyAndVal.Value;
                    }
                    if (string.Compare(propertyAndVal.Key, "Comment") == 0)
                    {
                        cmdcomment = propertyAndVal.Value;
                    }
                    if (string.Compare(propertyAndVal.Key, "Location") == 0)
                    {
                        cmdlocation = propertyAndVal.Value;
                    }
                }
                // Only non-empty values are appended, so an attribute missing from the dictionary
                // leaves that queue property unchanged.
                cmdSetprinter = "Set-Printer -Name \"" + EscapePsString(printer.Key) + "\"";
                if (!string.IsNullOrEmpty(printerport))
                {
                    cmdSetprinter = cmdSetprinter + " -PortName \"" + EscapePsString(printerport) + "\"";
                }
                // Shared is appended only if it parses as a boolean, and it is written as a
                // PowerShell variable: "True" becomes -Shared $True. A value such as "yes" is
                // dropped.
                if (!string.IsNullOrEmpty(printersharedstate) && bool.TryParse(printersharedstate, out isShared))
                {
                    cmdSetprinter = cmdSetprinter + " -Shared $" + printersharedstate.Trim();
                }
                if (!string.IsNullOrEmpty(sharename))
                {
                    cmdSetprinter = cmdSetprinter + " -ShareName \"" + EscapePsString(sharename) + "\"";
                }
                if (!string.IsNullOrEmpty(cmdcomment))
                {
                    cmdSetprinter = cmdSetprinter + " -Comment \"" + EscapePsString(cmdcomment) + "\"";
                }
                if (!string.IsNullOrEmpty(cmdlocation))
                {
                    cmdSetprinter = cmdSetprinter + " -Location \"" + EscapePsString(cmdlocation) + "\"";
                }
                //Set All settings
                output = objPowershell.VExecute(cmdSetprinter, false, out result);

                // The PS setting runs before the Set-Printer result is checked, so it is attempted
                // even if Set-Printer failed. Its own failure is only reported.
                if (FindQAttributes.PSPrinterList.Contains(printer.Key))
                {
                    String command = PowerShellCommandGenerator.CreateSetPropertyCommand(printer.Key, "UserDefinedPDL", "Product_PS");

                    if (objPowershell.VExecute(command, false, out result))
                    {
                        Console.WriteLine("Successfully applied PS setting");
                        logger.Info("Successfully applied PS setting", "SetPrinter", 491);
                    }
                    else
                    {
                        Console.WriteLine("Failed to apply PS setting");
                        logger.Error("Failed to apply PS setting", "SetPrinter", 496);
                    }
                }

                if (output)
                {
                    logger.Info("Done Setting Printer Queue Properties.", "SetPrinter", 501);
                }
                else
                {
                    Console.WriteLine(ResourceStrings.ResourceManager.GetString("ErrorSetprn") + printer.Key);
                    logger.Error("Error Setting Printer Queue Properties.", "SetPrinter", 506);

                    return false;
                }
                count = count + 1;
                // updateConfiguration runs for each queue after its properties are set; its result
                // is not checked.
                objUpdate.updateConfiguration(printer.Key);
            }
            logger.Info("Setting Printer Properties Completed.", "SetPrinter", 514);
            return true;
        }


        /// <summary>
        /// Lists the queues with 1-based numbers and reads one line, accepting "All" in any case, a
        /// comma list, a dash range or a single number. Any out-of-range number, reversed range,
        /// bad format or parse error prints a message and returns false without changing anything,
        /// so the caller can prompt again. On success it removes every unselected queue from
        /// PrinterDict, and its driver name from DriverList, then returns true.
        /// </summary>
        public bool SelectiveMigration()
        {
            logger.Info("Selective Migration Started", "SelectiveMigration", 528);
            Dictionary<int, string> QDictList = new Dictionary<int, string>();
            List<int> SelectedQList = new List<int>();

            Console.WriteLine(ResourceStrings.ResourceManager.GetString("QNames"));
            int i = 0;
            foreach (KeyValuePair<string, Dictionary<string, string>> printer in FindQAttributes.PrinterDict)
            {
                i += 1;
                Console.Write(i.ToString() + ": ");
                Console.WriteLine(printer.Key);
                // QDictList keeps the number shown to the user for each queue, so selection and
                // pruning use the same numbering.
                QDictList.Add(i, printer.Key);
            }
            Console.WriteLine(Environment.NewLine + "-----Usage-----");
            Console.WriteLine("* Please select the Printers you want to Migrate");
            Console.WriteLine("* Enter a Queue number for migrating a single queue");
            Console.WriteLine("* Enter \",\" Separated Queue numbers like : 1,2 OR a range like : \"1-4\" to migrate multiple queues.");
            Console.WriteLine("* Enter \"All\" to migrate all queues");
            string input = Console.ReadLine().Trim();
            if (!input.Equals("All", StringComparison.OrdinalIgnoreCase))
            {
                int[] values;
                try
                {
                    if (input.Contains(","))
                    {
                        // Whitespace around each number is accepted. An empty item, as in "1,,3"
                        // or "1,", makes int.Parse throw, which the catch turns into a retry.
                        // Duplicates pass here and are removed after parsing.
                        values = input.Split(',').Select(int.Parse).ToArray();
                        Array.Sort<int>(values);
                        foreach (int val in values)
                        {
                            if (val > 0 && val <= QDictList.Count())
                            {
                                SelectedQList.Add(val);
                            }
                            else
                            {
                                Console.WriteLine("Queue numbers out of range..try again");
                                logger.Error("Some Input Queue numbers out of range..try again", "SelectiveMigration", 572);
                                return false;
                            }
                        }
                    }
                    else if (input.Contains("-"))
                    {
                        // A leading minus such as "-3" splits into an empty item, and int.Parse
                        // throws on it. "1-2-3" gives three values and is rejected as an invalid
                        // format.
                        values = input.Split('-').Select(int.Parse).ToArray();
                        if (values.Count() == 2)
                        {
                            if (values[0] <= values[1])
                            {
                                // Example with four queues: "2-4" selects 2, 3 and 4, while "3-6"
                                // fails on reaching 5 and returns false before any pruning.
                                for (int val = values[0]; val <= values[1]; val++)
                                {
                                    if (val > 0 && val <= QDictList.Count())
                                    {
                                        SelectedQList.Add(val);
                                    }
                                    else
                                    {
                                        Console.WriteLine("Queue numbers out of range..try with valid numbers.");
                                        logger.Error("Queue numbers out of range..try with valid numbers.", "SelectiveMigration", 594);
                                        return false;
                                    }
                                }
                            }
                            else
                            {
                                Console.WriteLine("Range entered in wrong order..try again");
                                logger.Error("Range entered in wrong order.", "SelectiveMigration", 602);
                                return false;
                            }
                        }
                        else
                        {
                            Console.WriteLine("Invalid Input Format");
                            logger.Error("Invalid Input Format.", "SelectiveMigration", 609);
                            return false;
                        }
                    }
                    else
                    {
                        int iVal;
                        if (Int32.TryParse(input, out iVal))
                        {
                            if (iVal > 0 && iVal <= QDictList.Count())
                            {
                                SelectedQList.Add(iVal);
                            }
                            else
                            {
                                Console.WriteLine("Queue numbers out of range..try again");
                                logger.Error("Queue numbers out of range", "SelectiveMigration", 623);
                                return false;
                            }
                        }
                        else
                        {
                            Console.WriteLine("Invalid Input..try again");
                            logger.Error("Invalid input..try again", "SelectiveMigration", 630);
                            return false;
                        }
                    }
                }
                catch
                {
                    Console.WriteLine("Invalid Input format or Nothing entered.");
                    logger.Error("Invalid Input format.", "SelectiveMigration", 639);
                    return false;
                }
            }
            else
            {
                Console.WriteLine("You have Selected To Migrate all queues.");
                logger.Info("User has Selected To Migrate all queues.", "SelectiveMigration", 647);
                // Selects numbers 1 through the current queue count, matching the numbers listed
                // above.
                for (int index = 0; index < FindQAttributes.PrinterDict.Count; index++)
                {
                    SelectedQList.Add(index + 1);
                }
            }

            // Distinct drops repeats such as the second 2 in "2,2" and keeps first-seen order; the
            // comma path has already sorted the numbers.
            SelectedQList = SelectedQList.Distinct().ToList();
            Console.Write("Selected Queue Numbers : ");
            foreach (int queue in SelectedQList)
            {
                // Because the list is distinct, comparing with the last value picks out the final
                // item, which ends the line instead of adding a comma.
                if (queue != SelectedQList.Last())
                { Console.Write(queue.ToString() + ","); }
                else { Console.Write(queue.ToString() + Environment.NewLine); }
            }

            // Iterating QDictList rather than PrinterDict lets entries be removed from PrinterDict
            // inside the loop. Each unselected queue needs a DriverName attribute for the lookup
            // below.
            foreach (KeyValuePair<int, string> queueIndex in QDictList)
            {
                if (!SelectedQList.Contains(queueIndex.Key))
                {
                    string drivername = FindQAttributes.PrinterDict[queueIndex.Value]["DriverName"];
                    FindQAttributes.DriverList.Remove(drivername);
                    FindQAttributes.PrinterDict.Remove(queueIndex.Value);
                }
            }
            return true;
        }

        /// <summary>
        /// Polls the queue's Config:PrintContractVersionMinor property until a returned Value reads
        /// exactly "5", or until one minute has elapsed. A queue is not polled if its PortType
        /// contains "Local" in any case, if it lacks PortName or PortType, or if its PortType is
        /// empty. The method returns true in every case.
        /// </summary>
        private bool WaitForPrintContract(String queuename)
        {
            logger.Info("waiting for Bi-Di","WaitForPrintContract",685);

            bool retVal = true;
            string portIndex = "";
            string portType = "";

            if (FindQAttributes.PrinterDict[queuename].TryGetValue("PortName", out portIndex) &&
                FindQAttributes.PrinterDict[queuename].TryGetValue("PortType", out portType) &&
                !String.IsNullOrEmpty(portType) &&
                (portType.IndexOf("Local", StringComparison.OrdinalIgnoreCase) < 0))
            {
                retVal = false;
                Collection<PSObject> output;

                Stopwatch timer = new Stopwatch();
                logger.Info("Stopwatch started.", "WaitForPrintContract", 707);
                timer.Start();
                while (!retVal)
                {
                    // Elapsed.Minutes reaches 1 after a full minute. Nothing waits between polls,
                    // so the property is queried repeatedly until then.
                    if (timer.Elapsed.Minutes >= 1)
                    {
                        retVal = true;
                        logger.Warn("Timeout Occurred.", "WaitForPrintContract", 721);
                        break;
                    }
                    string command = PowerShellCommandGenerator.CreateGetPropertyCommand(queuename, "Config:PrintContractVersionMinor");

                    // A failed query is not treated as an error; the loop queries again until a
                    // match or the timeout.
                    if (objPowershell.VExecute(command, false, out output))
                    {
                        foreach (PSObject result in output)
                        {
                            foreach (PSPropertyInfo property in result.Properties)
                            {
                                if (string.Compare(property.Name, "Value") == 0)
                                {
                                    logger.Info("PrintContractVersionMinor: " + property.Value.ToString(),"WaitForPrintContract",738);
                                    // The value is compared as text, so only exactly "5" ends the
                                    // wait. The break leaves the property loop, and the while loop
                                    // ends after the remaining results are walked, because retVal
                                    // is now true.
                                    if (string.Compare("5", property.Value.ToString()) == 0)
                                    {
                                        retVal = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                timer.Stop();
                logger.Info("Stopwatch stopped.","WaitForPrintContract",753);
            }
            return retVal;
        }

        /// <summary>
        /// Escapes a value for use inside a PowerShell double-quoted string by putting a backtick
        /// before each backtick, double quote and dollar sign. Backticks are doubled first, so the
        /// backticks added for quotes and dollars are not doubled again. Example: a"b$c becomes
        /// a`"b`$c. Null and empty strings are returned unchanged.
        /// </summary>
        private static string EscapePsString(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            return value.Replace("`", "``").Replace("\"", "`\"").Replace("$", "`$");
        }

        /// <summary>
        /// Print ticket helper: it caches tickets before install or export and applies them after
        /// the queues are renamed. InCurrentDirectory is set on the export and import paths.
        /// </summary>
        public IPTHelper PrintTicketHelperObj;
        /// <summary>
        /// Installer command generator. InstallPrinter creates it when it is null, and SetPrinter
        /// and WaitForPrintContract use its property command builders.
        /// </summary>
        public IPowerShellCommandGenerator PowerShellCommandGenerator;
        /// <summary>
        /// Runs PowerShell command text. VExecute reports success as a bool and returns output
        /// objects through its out parameter.
        /// </summary>
        public IPowerShellEx objPowershell;
    }
}
