/*
 * Tests of the migrate and csv verbs. Setup installs four queues on the two old drivers, adds
 * registry data and a device answer, and makes a fresh folder holding FeatureList.json the current
 * directory. Each test runs migrate or csv, feeding prompt answers through Cli.Answer. It then
 * checks which queues use the new driver and which settings survived.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    public class MigrationTests
    {
        const string Pcl = "IXVEVO Universal Printing PCL 6", Ps = "IXVEVO Universal Printing PS";
        const string Printers = @"SYSTEM\CurrentControlSet\Control\Print\Printers\";

        static string Driver(string queue) => (string)Cli.Json("printers", queue, "printer.json")["DriverName"];

        /// <summary>
        /// Old-driver queues: M1 (Local, shared, with pre-configuration and a device answer), M2
        /// (TCP), M3 (PS), M4 (PS, dynamic mode). Returns a working folder holding FeatureList.json.
        /// </summary>
        static string Setup()
        {
            Host.Reset();
            string pcl = Cli.Inf(driver: Pcl), ps = Cli.Inf(driver: Ps);
            Assert.Equal(0, Cli.Run("install", "-f", pcl, "-t", "Local", "-p", "m1.prn", "-n", "M1", "-c", "first", "-l", "hall", "--share", "SM1").Code);
            Assert.Equal(0, Cli.Run("install", "-f", pcl, "-t", "TCP", "-a", "127.0.0.1", "-n", "M2").Code);
            Assert.Equal(0, Cli.Run("install", "-f", ps, "-t", "Local", "-p", "m3.prn", "-n", "M3").Code);
            Assert.Equal(0, Cli.Run("install", "-f", ps, "-t", "Local", "-p", "m4.prn", "-n", "M4").Code);
            // The theory expects M4, with StaticMode 0, to stay on the PS driver even when All is
            // answered.
            Registry.LocalMachine.CreateSubKey(Printers + @"M4\PrinterDriverData").SetValue("StaticMode", 0);
            // The duplex edge and lock are read back after migration as the long-edge default
            // ticket and the DCU_policy entry.
            Registry.LocalMachine.CreateSubKey(Printers + @"M1\DMCDriverData\Printing\DevModeItems").SetValue("DuplexEdge", "LongEdge");
            Registry.LocalMachine.CreateSubKey(Printers + @"M1\DMCLockData\Printing").SetValue("Duplex", "1");
            Directory.CreateDirectory(Path.Combine(Host.Root, "devices"));
            File.WriteAllText(Path.Combine(Host.Root, "devices", "M1.xml"), "<A><Schema name=\"\\Printer.Configuration.DuplexUnit:Installed\"><BIDI_BOOL>true</BIDI_BOOL></Schema></A>");
            string work = Host.TempDir();
            File.Copy(Path.Combine(AppContext.BaseDirectory, "FeatureList.json"), Path.Combine(work, "FeatureList.json"));
            Directory.SetCurrentDirectory(work);
            return work;
        }

        [Theory]
        [InlineData("9\n2-1\nx\nAll\n", "M1,M2,M3")]
        [InlineData("1,3\n", "M1,M3")]
        [InlineData("1-2\n", "M1,M2")]
        public void MigratesTheChosenQueuesToTheNewDriver(string answers, string chosen)
        {
            Setup();
            var run = Cli.Answer(answers, "migrate", "-m", "-f", Cli.Inf());
            Assert.Equal(0, run.Code);
            if (answers.StartsWith("9"))
            {
                Assert.Contains("Queue numbers out of range..try again", run.Output);
                Assert.Contains("Range entered in wrong order..try again", run.Output);
                Assert.Contains("Invalid Input..try again", run.Output);
            }
            foreach (string queue in new[] { "M1", "M2", "M3" })
                Assert.Equal(chosen.Contains(queue) ? Cli.Driver : queue == "M3" ? Ps : Pcl, Driver(queue));
            Assert.Equal(Ps, Driver("M4"));
            // The PCL driver should be gone exactly when M2 is chosen. With 1-2 both PCL queues
            // move, while with 1,3 M2 stays on it.
            Assert.Equal(chosen.Contains("M2"), !File.Exists(Path.Combine(Host.Root, "drivers", Pcl + ".json")));
            Assert.True(File.Exists(Path.Combine(Host.Root, "drivers", Ps + ".json")));

            // Every row picks M1, so its port, share, comment and location are checked to survive.
            var m1 = Cli.Json("printers", "M1", "printer.json");
            Assert.Equal("m1.prn", (string)m1["PortName"]);
            Assert.Equal("SM1", (string)m1["ShareName"]);
            Assert.Equal("first", (string)m1["Comment"]);
            Assert.Equal("hall", (string)m1["Location"]);
            var properties = Cli.Json("printers", "M1", "properties.json");
            Assert.Contains("JobDuplexAllDocumentsContiguously", (string)properties["DCU_policy"]);
            Assert.Equal("Installed", (string)properties["Config:CONFIG_DuplexMode"]);
            Assert.Contains("psk:TwoSidedLongEdge", File.ReadAllText(Path.Combine(Host.Root, "printers", "M1", "default.xml")));
            if (chosen.Contains("M3"))
                Assert.Equal("Product_PS", (string)Cli.Json("printers", "M3", "properties.json")["UserDefinedPDL"]);
            if (chosen.Contains("M2"))
                Assert.Equal("127.0.0.1", (string)Cli.Json("printers", "M2", "printer.json")["PortName"]);
        }

        [Fact]
        public void ExportsQueuesAndImportsThemOnAnEmptyHost()
        {
            string work = Setup();
            // Exporting M1 and M2 writes QueueAttrib.xml and PreConfig.xml beside the program
            // assembly and print tickets under the working folder.
            Assert.Equal(0, Cli.Answer("1-2\n", "migrate", "--export").Code);
            string bin = Path.GetDirectoryName(typeof(IXVEVO.Driver.Tools.PrintQueueAttributes.XMLHelper).Assembly.Location);
            Assert.Contains("<PortAddress>127.0.0.1</PortAddress>", File.ReadAllText(bin + @"\QueueAttrib.xml"));
            Assert.Contains("Two Sided Long Edge", File.ReadAllText(bin + @"\PreConfig.xml"));
            Assert.True(File.Exists(work + @"\MigrationPrintTickets\IncomingPT_User_M2.xml"));

            // Reset empties only the host, so the import rebuilds M1, M2 and the TCP port from the
            // exported files; M3 was not exported.
            Host.Reset();
            Assert.Equal(0, Cli.Run("migrate", "--import", "-f", Cli.Inf()).Code);
            Assert.Equal(Cli.Driver, Driver("M1"));
            Assert.Equal(Cli.Driver, Driver("M2"));
            Assert.Equal("127.0.0.1", (string)Cli.Json("ports", "127.0.0.1.json")["PrinterHostAddress"]);
            Assert.Equal("SM1", (string)Cli.Json("printers", "M1", "printer.json")["ShareName"]);
            Assert.False(Directory.Exists(Path.Combine(Host.Root, "printers", "M3")));

            Host.Reset();
            // Dropping M1's PortName element from the exported attributes makes the import report
            // failure.
            File.WriteAllText(bin + @"\QueueAttrib.xml", File.ReadAllText(bin + @"\QueueAttrib.xml").Replace("<PortName>m1.prn</PortName>", ""));
            Assert.Contains("Migration failed", Cli.Run("migrate", "--import", "-f", Cli.Inf()).Output);
        }

        [Fact]
        public void MigrateNeedsExactlyOneModeAndAQueueToMigrate()
        {
            Host.Reset();
            // Two modes, or none, are rejected; -m on an empty host exits with 100.
            Assert.Contains("More than one of", Cli.Run("migrate", "-m", "--export").Output);
            Assert.Contains("Atleast one of", Cli.Run("migrate").Output);
            var none = Cli.Run("migrate", "-m");
            Assert.Equal(100, none.Code);
            Assert.Contains("No print queue to migrate was found.", none.Output);
        }

        [Fact]
        public void CsvInstallsUpdatesAndMigratesRowByRow()
        {
            string work = Setup();
            string inf = Cli.Inf();
            // The header names the options and each row is one install. C1's --nd true keeps the
            // default, while C2's empty cell leaves --nd off, so C2 becomes default.
            File.WriteAllText("rows.csv", "-f,-t,-p,-n,--nd\n" + inf + ",Local,c1.prn,C1,true\n" + inf + ",Local,c2.prn,C2,\n");
            Assert.Equal(0, Cli.Run("csv", "-i", "rows.csv").Code);
            Assert.Equal("C2", File.ReadAllText(Path.Combine(Host.Root, "default-printer")));
            File.WriteAllText("upd.csv", "-n,--pdl,--forcepdl\nC1,PS,true\nC2,PCL6,\n");
            Assert.Equal(0, Cli.Run("csv", "-u", "upd.csv").Code);
            Assert.Equal("Product_PS", (string)Cli.Json("printers", "C1", "properties.json")["UserDefinedPDL"]);
            Assert.Equal("Product_PCL6", (string)Cli.Json("printers", "C2", "properties.json")["UserDefinedPDL"]);

            // new.inf in the working folder plus a list naming only M2 migrates M2 alone.
            File.Copy(inf, Path.Combine(work, "new.inf"));
            File.WriteAllText("names.csv", "QueueName\nM2\n");
            Assert.Equal(0, Cli.Run("csv", "-m", "names.csv").Code);
            Assert.Equal(Cli.Driver, Driver("M2"));
            Assert.Equal(Pcl, Driver("M1"));
            Assert.Equal(Ps, Driver("M3"));
            // Updating an unknown queue exits with 100, and a missing CSV is reported as not
            // existing.
            File.WriteAllText("bad.csv", "-n,--pdl\nNope,PS\n");
            Assert.Equal(100, Cli.Run("csv", "-u", "bad.csv").Code);
            Assert.Contains("does not exist", Cli.Run("csv", "-i", "missing.csv").Output);
        }
    }
}
