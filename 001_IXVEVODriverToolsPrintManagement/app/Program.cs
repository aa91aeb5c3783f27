/*
 * Turns the command line into an Options object and dispatches on the verb section that was
 * filled, checked in the order install, update, remove, migrate, csv, so the first non-null one
 * wins. Install, upgrade, removal and update go through PowerShellCommandGenerator. Migration goes
 * through InstallHelper, FindQAttributes and XMLHelper, which share the static
 * FindQAttributes.PrinterDict and DriverList. The csv verb builds one argument list per row and
 * calls Run again for it, so a row behaves like the same command typed on its own. Every path ends
 * in InstallerConstants.errcodesucc or errcodefail, which becomes the exit code.
 */
using IXVEVO.Driver.Tools.PowershellCmdProcessor;
using IXVEVO.Driver.Tools.PrintManagementLib;
using IXVEVO.Driver.Tools.PrintQueueAttributes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace IXVEVO.Driver.Tools.PrintManagement
{
    /// <summary>PrintManagement.exe: parses the command line and hands the verb to the real classes.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Options options = new Options();
            options.VPopulateOptionsInfo(args);
            // The log file is configured before Run, so every later message goes to it, including
            // those from CSV rows; only the install section's log path is looked at.
            if (!string.IsNullOrEmpty(options.Install?.LogFilePath))
                logger.configureLogFileName(options.Install.LogFilePath);
            return Run(options);
        }

        /// <summary>Runs one parsed command line; 0 on success, 100 on failure.</summary>
        public static int Run(Options options)
        {
            // Help is checked first, so it returns success without running any verb, even when
            // verb options were parsed too.
            if (options.Help)
                return InstallerConstants.errcodesucc;
            if (options.Install != null)
            {
                // When InstallState is false the install is refused with the failure code before
                // any generator is created.
                if (!options.InstallState)
                    return InstallerConstants.errcodefail;
                PowerShellCommandGenerator generator = new PowerShellCommandGenerator(options);
                // With the upgrade switch only the driver is re-added. Otherwise the full install
                // runs with bExecute true, so its commands are executed rather than printed.
                return options.Install.UpgradeSwitch ? generator.ProcessUpgrade() : generator.ProcessTheInstallation(true);
            }
            if (options.Update != null)
                return Update(options);
            if (options.Remove != null)
                return new PowerShellCommandGenerator(options).ProcessUninstall();
            if (options.Migrate != null)
                return Failed(Migrate(options), "Migration failed; see the log for details.");
            if (options.FetchFromCsv != null)
                return Csv(options);
            // No verb section was filled.
            return InstallerConstants.errcodefail;
        }

        /// <summary>
        /// Prints the message only on failure and passes the result through unchanged, so it can
        /// wrap any call that returns a status.
        /// </summary>
        private static int Failed(int result, string message)
        {
            if (result != InstallerConstants.errcodesucc)
                Console.WriteLine(message);
            return result;
        }

        /// <summary>Fills FindQAttributes.PrinterDict with the queues on the older drivers; false, with a message, when there are none.</summary>
        private static bool FindQueuesToMigrate()
        {
            // A new finder is built with a null argument on each call, and only its return code
            // decides; on success the static dictionary is ready for the caller.
            if (new FindQAttributes(null).FindQAttributesForHP() == InstallerConstants.errcodesucc)
                return true;
            Console.WriteLine("No print queue to migrate was found.");
            return false;
        }

        /// <summary>migrate: -m migrates the queues found, --export writes them out, --import installs what was exported.</summary>
        private static int Migrate(Options options)
        {
            InstallHelper helper = new InstallHelper(options);
            // Import never looks at the host's queues: the dictionary comes wholly from the XML,
            // and a null result fails without installing anything.
            if (options.Migrate.ImportSwitch)
            {
                FindQAttributes.PrinterDict = new XMLHelper().FindQAttributesFromXML();
                return FindQAttributes.PrinterDict == null ? InstallerConstants.errcodefail : helper.InitializeImportInstall();
            }
            if (!FindQueuesToMigrate())
                return InstallerConstants.errcodefail;
            // Both steps must succeed; because && short-circuits, the XML is written only after
            // InitializeExport succeeds.
            if (options.Migrate.ExportSwitch)
                return helper.InitializeExport() == InstallerConstants.errcodesucc && new XMLHelper().WriteQAttributesToXML()
                    ? InstallerConstants.errcodesucc : InstallerConstants.errcodefail;
            // Plain migrate installs every queue found and passes false; the csv path passes true
            // after filtering the queues.
            return helper.InitializeInstall(false);
        }

        /// <summary>
        /// csv -i|-u: the first row names the verb's switches, each following row is one command
        /// (empty cells left out, "true" gives the switch alone, "false" leaves it out); csv -m: one
        /// queue name a row under a QueueName header, and those queues are migrated.
        /// </summary>
        private static int Csv(Options options)
        {
            CsvOptions csv = options.FetchFromCsv;
            // Exactly one csv flag picks the file. When none is set, file stays null and the
            // message below prints an empty name.
            string file = options.InstallCsv ? csv.InstallCsv : options.MigrateCsv ? csv.MigrateCsv : options.UpdateCsv ? csv.UpdateCsv : null;
            if (file == null || !File.Exists(file))
            {
                Console.WriteLine("The CSV file " + file + " does not exist.");
                return InstallerConstants.errcodefail;
            }
            // Blank lines are dropped, and each remaining line is split on every comma with its
            // cells trimmed; quotes get no special handling, so a comma always ends a cell.
            List<string[]> rows = File.ReadAllLines(file).Where(line => line.Trim() != "")
                .Select(line => line.Split(',').Select(cell => cell.Trim()).ToArray()).ToList();
            if (options.MigrateCsv)
            {
                // The first row is skipped as the header without its text being read, and only the
                // first cell of each row is used.
                List<string> queues = rows.Skip(1).Select(row => row[0]).ToList();
                if (!FindQueuesToMigrate())
                    return InstallerConstants.errcodefail;
                // Queues found on the host but not listed in the file are dropped. ToList copies
                // the keys first, so the dictionary is not changed while it is being enumerated.
                // Contains uses the default comparer, so a listed name must match in case.
                foreach (string queue in FindQAttributes.PrinterDict.Keys.Where(queue => !queues.Contains(queue)).ToList())
                    FindQAttributes.PrinterDict.Remove(queue);
                // DriverList is rebuilt from the remaining queues. Example: queues A and B on
                // driver X and C on driver Y, with only A listed, leave DriverList holding just X.
                FindQAttributes.DriverList = FindQAttributes.PrinterDict.Values.Select(queue => queue["DriverName"]).Distinct().ToList();
                return Failed(new InstallHelper(options).InitializeInstall(true), "Migration failed; see the log for details.");
            }
            int result = InstallerConstants.errcodesucc;
            foreach (string[] row in rows.Skip(1))
            {
                List<string> args = new List<string>() { options.InstallCsv ? "install" : "update" };
                // Columns past the shorter of the header and the row are ignored. Example: header
                // -n,-f,-x with row Office,,TRUE gives install -n Office -x.
                for (int i = 0; i < rows[0].Length && i < row.Length; i++)
                {
                    if (row[i] == "" || row[i].Equals("false", StringComparison.OrdinalIgnoreCase))
                        continue;
                    args.Add(rows[0][i]);
                    if (!row[i].Equals("true", StringComparison.OrdinalIgnoreCase))
                        args.Add(row[i]);
                }
                Options rowOptions = new Options();
                rowOptions.VPopulateOptionsInfo(args.ToArray());
                // A failing row marks the whole run failed but does not stop the remaining rows.
                if (Run(rowOptions) != InstallerConstants.errcodesucc)
                    result = InstallerConstants.errcodefail;
            }
            return result;
        }

        /// <summary>update -n: --cfg, --bidi and --pdl on an existing queue.</summary>
        private static int Update(Options options)
        {
            UpdateOptions update = options.Update;
            // At least one of --bidi, --pdl or --cfg is required, and the queue name must have
            // been given.
            if (!((options.Bidi || options.PDLTypeSwitch || options.PreConfigState) && options.QueueNameSwitch))
                return InstallerConstants.errcodefail;
            PowerShellCommandGenerator generator = new PowerShellCommandGenerator(options);
            // The queue must already exist; names are compared ignoring case.
            if (!generator.GetPrinterNames().Contains(update.QueueName, StringComparer.OrdinalIgnoreCase))
            {
                Console.WriteLine("Queue " + update.QueueName + " does not exist.");
                return InstallerConstants.errcodefail;
            }
            int result = InstallerConstants.errcodesucc;
            // The steps run independently: a failed pre-config still lets bidi and PDL run, and
            // only pre-config can change the return code.
            if (options.PreConfigState && !generator.ProcessPreConfig())
                result = InstallerConstants.errcodefail;
            if (options.Bidi)
                new UpdateNow().updateConfiguration(update.QueueName);
            if (options.PDLTypeSwitch)
                new UpdateNow().updatePDL(update.QueueName, update.PDLType, options.PDLTypeForceSwitch);
            return result;
        }
    }
}
