/*
 * Shared test helpers: Host empties the fake print host's state folder and the program's static
 * mapping state, and Queues builds a queue straight in that folder. Cli runs the program
 * in-process with a redirected console or as a child process, writes a minimal driver INF and
 * reads the host's JSON files. Tests share the console, current directory, an environment variable
 * and static maps, so the assembly turns off parallel runs.
 */
using System;
using System.IO;
using System.Printing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>The fake print host's state folder, emptied for each test that asks for it.</summary>
    public static class Host
    {
        public static string Root => HostState.Root;

        /// <summary>
        /// Walks up from the test binary's folder to the first one holding Directory.Build.props;
        /// if none has it, GetDirectoryName reaches null and Path.Combine throws.
        /// </summary>
        public static string Repo
        {
            get
            {
                string dir = AppContext.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "Directory.Build.props")))
                    dir = Path.GetDirectoryName(dir);
                return dir;
            }
        }

        public static void Reset()
        {
            // Created first so the listing below cannot throw on a first run; only the root's
            // contents are removed.
            Directory.CreateDirectory(Root);
            foreach (string dir in Directory.GetDirectories(Root))
                Directory.Delete(dir, true);
            foreach (string file in Directory.GetFiles(Root))
                File.Delete(file);
            // Points PowerShell module lookups made by the program at the repository's
            // stubs/modules folder.
            Environment.SetEnvironmentVariable("PSModulePath", Path.Combine(Repo, "stubs", "modules"));
            // Main runs in this process, so these static maps would carry one test's mappings into
            // the next; the presets go back to the same fixed list.
            IXVEVO.Driver.Tools.PowershellCmdProcessor.FeatureMapper.featureMap.Clear();
            IXVEVO.Driver.Tools.PowershellCmdProcessor.FeatureMapper.optionMap.Clear();
            IXVEVO.Driver.Tools.PrintQueueAttributes.UPDTOChallisMapper.ClearMap();
            IXVEVO.Driver.Tools.PowershellCmdProcessor.FeatureMapper.Presets = new System.Collections.Generic.List<string>() { "Eco-print (Two-sided Printing)", "Labels", "CardStockHeavy",
                "Transparencies", "Booklet Printing", "General Everyday Printing", "Snapshot Photos", "GlossyPresentation", "Envelopes" };
        }

        /// <summary>A fresh temporary folder for a test's own input files.</summary>
        public static string TempDir()
        {
            // A GUID in N format gives each call its own folder; nothing deletes it afterwards.
            string dir = Path.Combine(Path.GetTempPath(), "pmtest", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}

namespace Tests
{
    public static class Queues
    {
        /// <summary>A queue in the fake host, made from the stand-in's templates as Add-Printer makes it.</summary>
        public static string Add(string name)
        {
            // File.Copy throws on an existing file, so Add expects a name with no queue folder
            // yet, as after Reset.
            string dir = Path.Combine(Host.Root, "printers", name);
            Directory.CreateDirectory(dir);
            foreach (string file in Directory.GetFiles(Path.Combine(Host.Repo, "stubs", "modules", "PrintHostCmdlets", "templates")))
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Control\Print\Printers\" + name);
            return dir;
        }
    }
}

namespace Tests
{
    /// <summary>Runs PrintManagement's start in-process, as its command line does, and gives its exit code and output.</summary>
    public static class Cli
    {
        public const string Driver = "IXVEVO Nextgen Universal Printing PCL6";

        public static (int Code, string Output) Run(params string[] args) => Answer(null, args);

        /// <summary>Runs the start with input typed at its prompts.</summary>
        public static (int Code, string Output) Answer(string input, params string[] args)
        {
            // Error and normal output share one writer so Output keeps their order. The finally
            // block restores all three streams even if Main throws, so later tests do not write
            // into this writer.
            TextWriter oldOut = Console.Out, oldError = Console.Error;
            TextReader oldIn = Console.In;
            Console.SetIn(new StringReader(input ?? ""));
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            Console.SetError(output);
            try
            {
                int code = IXVEVO.Driver.Tools.PrintManagement.Program.Main(args);
                return (code, output.ToString());
            }
            finally
            {
                Console.SetOut(oldOut);
                Console.SetError(oldError);
                Console.SetIn(oldIn);
            }
        }

        /// <summary>Starts the program as its own process and gives what it printed.</summary>
        public static string Start(params string[] args)
        {
            var start = new System.Diagnostics.ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "PrintManagement.dll"));
            foreach (string arg in args)
                start.ArgumentList.Add(arg);
            using var process = System.Diagnostics.Process.Start(start);
            // Standard error is read asynchronously while output is read to its end, so a full
            // error pipe cannot stall the child; error text is appended after all output.
            var error = process.StandardError.ReadToEndAsync();
            string output = process.StandardOutput.ReadToEnd() + error.Result;
            process.WaitForExit();
            return output;
        }

        /// <summary>A folder holding a driver INF of the given version (and a certificate); returns the INF's path.</summary>
        public static string Inf(string version = "1.0.0.0", string driver = Driver)
        {
            string dir = Host.TempDir();
            string inf = Path.Combine(dir, "drv.inf");
            File.WriteAllText(inf, "[Version]\nSignature=\"$Windows NT$\"\nClass=Printer\nDriverVer=01/01/2026," + version + "\n\n"
                + "[Manufacturer]\n%OEM% = IXVEVO,NTamd64\n\n[IXVEVO.NTamd64]\n\"" + driver + "\" = DRIVER\n\n"
                + "[Strings]\nOEM = \"IXVEVO\"\nHP_Models = \"" + driver + "\"\n");
            File.WriteAllText(Path.Combine(dir, "ixvevo.cer"), "certificate");
            return inf;
        }

        /// <summary>
        /// Json("printers", "Q1", "printer.json") parses Root/printers/Q1/printer.json; a missing
        /// file throws.
        /// </summary>
        public static Newtonsoft.Json.Linq.JObject Json(params string[] path) =>
            Newtonsoft.Json.Linq.JObject.Parse(File.ReadAllText(Path.Combine(Host.Root, Path.Combine(path))));
    }
}
