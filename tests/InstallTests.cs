/*
 * End-to-end tests of the help, install and remove verbs. Each drives Program.Main through Cli and
 * then checks what the fake host wrote: printer, port and driver JSON and the default-printer
 * file. Runs within a test build on one another's state, so their order matters, and each test
 * that reads the host starts with Reset.
 */
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    public class InstallTests
    {
        [Fact]
        public void HelpPrintsTheUsageOfEachVerb()
        {
            // Runs as a separate process and checks printed text only, so it touches no host state
            // and needs no Reset.
            Assert.Contains("install --help", Cli.Start("help"));
            Assert.Contains("install -f <INF File Path>", Cli.Start("install", "--help"));
            Assert.Contains("remove -d <Driver Name> --infremove", Cli.Start("remove", "--help"));
        }

        [Fact]
        public void AHelpRequestForAVerbRunsNothing()
        {
            Host.Reset();
            const string old = "IXVEVO Universal Printing PCL 6";
            string inf = Cli.Inf(driver: old);
            // A queue on an older driver name and a working folder holding a current INF give
            // migrate something to act on if the help request did not stop it.
            Assert.Equal(0, Cli.Run("install", "-f", inf, "-t", "Local", "-p", "h.prn", "-n", "H1").Code);
            Directory.SetCurrentDirectory(Path.GetDirectoryName(Cli.Inf()));
            // Snapshot of every file's contents under Root; the comparison after both help runs
            // fails if either one wrote a file, even with All waiting at the prompt.
            string before = string.Join("\n", Directory.GetFiles(Host.Root, "*", SearchOption.AllDirectories).Select(File.ReadAllText));
            Assert.Equal(0, Cli.Answer("All\n", "migrate", "--help").Code);
            Assert.Equal(0, Cli.Run("remove", "--help").Code);
            Assert.Equal(before, string.Join("\n", Directory.GetFiles(Host.Root, "*", SearchOption.AllDirectories).Select(File.ReadAllText)));
        }

        [Fact]
        public void InstallWithoutAnInfPathTakesTheWorkingFoldersInfAndItsSwitches()
        {
            Host.Reset();
            string inf = Cli.Inf();
            // W1 is installed first without --nd, so it becomes the default printer.
            Assert.Equal(0, Cli.Run("install", "-f", inf, "-t", "Local", "-p", "w.prn", "-n", "W1").Code);
            Directory.SetCurrentDirectory(Path.GetDirectoryName(inf));
            // With no -f, the INF comes from the working folder set just above; --nd keeps W1 as
            // default, which the last assertion checks.
            Assert.Equal(0, Cli.Run("install", "--port", "w.prn", "--share", "S", "-n", "W2", "--nd").Code);
            Assert.Equal("S", (string)Cli.Json("printers", "W2", "printer.json")["ShareName"]);
            Assert.Equal("W1", File.ReadAllText(Path.Combine(Host.Root, "default-printer")));
        }

        [Fact]
        public void StagesTheInfAndAddsTheDriver()
        {
            Host.Reset();
            string inf = Cli.Inf();
            // After Reset the first staged INF is stored as oem0.inf, and staging alone leaves the
            // drivers folder absent or empty.
            Assert.Equal(0, Cli.Run("install", "-f", inf, "--infstage").Code);
            Assert.True(File.Exists(Path.Combine(Host.Root, "driverstore", "oem0.inf")));
            Assert.False(Directory.Exists(Path.Combine(Host.Root, "drivers")) && Directory.GetFiles(Path.Combine(Host.Root, "drivers")).Length > 0);
            // --adddriver records the staged copy, not the temp INF, as InfPath and puts the
            // certificate in the LocalMachine TrustedPublisher folder.
            Assert.Equal(0, Cli.Run("install", "-f", inf, "--adddriver").Code);
            Assert.Equal(Path.Combine(Host.Root, "driverstore", "oem0.inf"), (string)Cli.Json("drivers", Cli.Driver + ".json")["InfPath"]);
            Assert.True(File.Exists(Path.Combine(Host.Root, "certificates", "LocalMachine", "TrustedPublisher", "ixvevo.cer")));
        }

        [Fact]
        public void InstallsASharedQueueOnALocalPortAndNamesRepeatsUniquely()
        {
            Host.Reset();
            string inf = Cli.Inf();
            var run = Cli.Run("install", "-f", inf, "-t", "Local", "-p", "/tmp/q1.prn", "-n", "Q1", "-c", "note", "-l", "room 2", "--share", "S1");
            Assert.Equal(0, run.Code);
            Assert.Contains("Successfully installed " + Cli.Driver + " to Q1", run.Output);
            var printer = Cli.Json("printers", "Q1", "printer.json");
            Assert.Equal("/tmp/q1.prn", (string)printer["PortName"]);
            Assert.Equal("S1", (string)printer["ShareName"]);
            Assert.Equal("note", (string)printer["Comment"]);
            Assert.Equal("room 2", (string)printer["Location"]);
            // The port file name is the escaped port name: /tmp/q1.prn becomes
            // %2Ftmp%2Fq1.prn.json.
            Assert.Equal("Local Port", (string)Cli.Json("ports", "%2Ftmp%2Fq1.prn.json")["Description"]);
            Assert.Equal("Q1", File.ReadAllText(Path.Combine(Host.Root, "default-printer")));

            // A repeated name with -x fails with code 100. Without -x, the queue is added as Q1_1
            // on the same port, and --nd leaves Q1 as default.
            run = Cli.Run("install", "-f", inf, "-t", "Local", "-p", "/tmp/q1.prn", "-n", "Q1", "-x");
            Assert.Equal(100, run.Code);
            Assert.Contains("Q1 already exists", run.Output);
            Assert.Equal(0, Cli.Run("install", "-f", inf, "-t", "Local", "-p", "/tmp/q1.prn", "-n", "Q1", "--nd").Code);
            Assert.Equal("/tmp/q1.prn", (string)Cli.Json("printers", "Q1_1", "printer.json")["PortName"]);
            Assert.Equal("Q1", File.ReadAllText(Path.Combine(Host.Root, "default-printer")));
        }

        [Fact]
        public void InstallsOnTcpAndWsdPortsAndRejectsBadPortOptions()
        {
            Host.Reset();
            string inf = Cli.Inf();
            // A TCP port file is named after the address and keeps the port number and SNMP
            // community.
            Assert.Equal(0, Cli.Run("install", "-f", inf, "-t", "TCP", "-a", "127.0.0.1", "--portnum", "9101", "--snmpcom", "c", "-n", "T1").Code);
            var port = Cli.Json("ports", "127.0.0.1.json");
            Assert.Equal("Standard TCP/IP Port", (string)port["Description"]);
            Assert.Equal(9101, (int)port["PortNumber"]);
            Assert.Equal("c", (string)port["SNMPCommunity"]);
            Assert.Equal(0, Cli.Run("install", "-f", inf, "-t", "TCP", "-a", "127.0.0.1", "--np", "-n", "T2").Code);
            Assert.Equal("127.0.0.1_1", (string)Cli.Json("printers", "T2", "printer.json")["PortName"]);
            Assert.Equal("public", (string)Cli.Json("ports", "127.0.0.1_1.json")["SNMPCommunity"]);
            Assert.Equal(0, Cli.Run("install", "-f", inf, "-t", "WSD", "-a", "localhost", "-n", "W1").Code);
            Assert.Equal("WSD Port", (string)Cli.Json("ports", "localhost.json")["Description"]);

            // TCP without -a and an unknown port type both fail with code 100 and leave no T3
            // folder.
            var missing = Cli.Run("install", "-f", inf, "-t", "TCP", "-n", "T3");
            Assert.Equal(100, missing.Code);
            Assert.Contains("specify either HostName or IPAddress", missing.Output);
            var bad = Cli.Run("install", "-f", inf, "-t", "Serial", "-p", "x", "-n", "T3");
            Assert.Equal(100, bad.Code);
            Assert.Contains("Invalid Port Type", bad.Output);
            Assert.False(Directory.Exists(Path.Combine(Host.Root, "printers", "T3")));
        }

        [Fact]
        public void InstallSetsThePdlAndAppliesTheDevicesBidiAnswer()
        {
            Host.Reset();
            Directory.CreateDirectory(Path.Combine(Host.Root, "devices"));
            // The answer file is named after the queue. As checked below, BIDI_BOOL true gives
            // Installed, BIDI_NULL gives NotInstalled, BIDI_INT 02 for output bins gives
            // Installed, and monochrome gives Mono.
            File.WriteAllText(Path.Combine(Host.Root, "devices", "B1.xml"), "<Answer>"
                + "<Schema name=\"\\Printer.Configuration.DuplexUnit:Installed\"><BIDI_BOOL>true</BIDI_BOOL></Schema>"
                + "<Schema name=\"\\Printer.Layout.InputBins.Tray3:Installed\"><BIDI_NULL /></Schema>"
                + "<Schema name=\"\\Printer.Layout.OutputBins:Count\"><BIDI_INT>02</BIDI_INT></Schema>"
                + "<Schema name=\"\\Printer.Configuration.Color:Mode\"><BIDI_STRING>monochrome</BIDI_STRING></Schema></Answer>");
            var run = Cli.Run("install", "-f", Cli.Inf(), "-t", "Local", "-p", "b.prn", "-n", "B1", "--pdl", "PCL3", "--forcepdl", "--bidi");
            Assert.Equal(0, run.Code);
            var properties = Cli.Json("printers", "B1", "properties.json");
            // --pdl PCL3 with --forcepdl is stored as Product_PCL3.
            Assert.Equal("Product_PCL3", (string)properties["UserDefinedPDL"]);
            Assert.Equal("1284_CID_HPIJCCAV1", (string)properties["Config:Product_CID"]);
            Assert.Equal("Installed", (string)properties["Config:CONFIG_DuplexMode"]);
            Assert.Equal("NotInstalled", (string)properties["Config:CONFIG_Tray3"]);
            Assert.Equal("Installed", (string)properties["Config:CONFIG_OutputBinMode"]);
            Assert.Equal("Mono", (string)properties["Config:CONFIG_ColorOrMonoPrinter"]);
        }

        [Fact]
        public void UpgradesTheDriverAndRemovesQueuesAndDrivers()
        {
            Host.Reset();
            Assert.Equal(0, Cli.Run("install", "-f", Cli.Inf(), "-t", "Local", "-p", "r.prn", "-n", "R1").Code);
            Assert.Equal(0, Cli.Run("install", "-u", "-f", Cli.Inf("2.0.0.0")).Code);
            var driver = Cli.Json("drivers", Cli.Driver + ".json");
            Assert.EndsWith("2.0.0.0", (string)driver["DriverVersion"]);

            // Removing the driver while R1 uses it fails with code 100; removing R1 works once,
            // and a second removal fails.
            var inUse = Cli.Run("remove", "-d", Cli.Driver);
            Assert.Equal(100, inUse.Code);
            Assert.Contains("Failed to remove", inUse.Output);
            Assert.Equal(0, Cli.Run("remove", "-p", "R1").Code);
            Assert.False(Directory.Exists(Path.Combine(Host.Root, "printers", "R1")));
            Assert.Equal(100, Cli.Run("remove", "-p", "R1").Code);
            // driver was read before removal, so its InfPath still names the staged INF that
            // --infremove must delete.
            Assert.Equal(0, Cli.Run("remove", "-d", Cli.Driver, "--infremove").Code);
            Assert.False(File.Exists((string)driver["InfPath"]));
            Assert.Contains("Only one of", Cli.Run("remove", "-p", "R1", "-d", Cli.Driver).Output);
        }
    }
}
