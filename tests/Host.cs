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
            Directory.CreateDirectory(Root);
            foreach (string dir in Directory.GetDirectories(Root))
                Directory.Delete(dir, true);
            foreach (string file in Directory.GetFiles(Root))
                File.Delete(file);
            Environment.SetEnvironmentVariable("PSModulePath", Path.Combine(Repo, "stubs", "modules"));
        }

        /// <summary>A fresh temporary folder for a test's own input files.</summary>
        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pmtest-" + Guid.NewGuid().ToString("N"));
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
            string dir = Path.Combine(Host.Root, "printers", name);
            Directory.CreateDirectory(dir);
            foreach (string file in Directory.GetFiles(Path.Combine(Host.Repo, "stubs", "modules", "PrintHostCmdlets", "templates")))
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Control\Print\Printers\" + name);
            return dir;
        }
    }
}
