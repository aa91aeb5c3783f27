/*
 * Installs and updates print queues through the command-line tool using generated cfg files, then
 * reads back what reached each queue. That means the default print ticket, its compressed
 * job-extension ticket, the queue's properties.json and the registry keys under the queue's
 * printer key. The helpers build cfg XML in which a chosen option can carry nested sub-features,
 * and they locate features and parameters in the tickets. Later installs or updates in a test
 * build on queues that test created earlier.
 */
using IXVEVO.Driver.Tools.Logger;
using Microsoft.Win32;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Tests
{
    public class PreConfigTests
    {
        static readonly XNamespace psf = "http://schemas.microsoft.com/windows/2003/08/printing/printschemaframework";
        /// <summary>
        /// Queues are keys under this HKLM printer path, each named after its queue.
        /// </summary>
        const string QueueKey = @"SYSTEM\CurrentControlSet\Control\Print\Printers\";

        /// <summary>
        /// Wraps the printing and physical markup in the cfg's current section, writes it into a
        /// fresh temp folder and returns the path. Physical defaults to empty for cfgs that only
        /// set printing features.
        /// </summary>
        static string Cfg(string printing, string physical = "")
        {
            string file = Path.Combine(Host.TempDir(), "my.cfg");
            File.WriteAllText(file, "<configuration><current><printing>" + printing + "</printing><physical>" + physical + "</physical></current></configuration>");
            return file;
        }

        /// <summary>
        /// Builds one cfg feature: the name as text, then the current option. Only when children
        /// are given does it add an option element that repeats the chosen option, followed by the
        /// nested features. For example, F("CopyCount", "3") gives just the name and
        /// current_option, while attrs such as a lock attribute go into the opening tag.
        /// </summary>
        static string F(string name, string option, string children = "", string attrs = "") =>
            "<feature" + attrs + ">" + name + "<current_option>" + option + "</current_option>" + (children == "" ? "" : "<option>" + option + children + "</option>") + "</feature>";

        /// <summary>
        /// Reads the queue's default print ticket from its folder under the host root.
        /// </summary>
        static XElement Ticket(string queue) => XElement.Load(Path.Combine(Host.Root, "printers", queue, "default.xml"));

        /// <summary>
        /// Finds the first Feature anywhere in the ticket with that name and returns its option's
        /// name. It throws when the feature is absent, so a missing mapping fails the test.
        /// </summary>
        static string Option(XElement ticket, string feature) =>
            (string)ticket.Descendants(psf + "Feature").First(f => (string)f.Attribute("name") == feature).Element(psf + "Option").Attribute("name");

        /// <summary>
        /// Looks only at the ticket's direct ParameterInit children and returns null when none
        /// matches, which lets tests assert that a PIN or password is absent.
        /// </summary>
        static string Parameter(XElement ticket, string name) =>
            ticket.Elements(psf + "ParameterInit").FirstOrDefault(p => (string)p.Attribute("name") == name)?.Value;

        /// <summary>The queue's job-extension ticket, decompressed (a length prefix, then gzip, in base64).</summary>
        static XElement JobExt(string queue)
        {
            byte[] data = Convert.FromBase64String(Parameter(Ticket(queue), "ns0000:JobExtPT"));
            // The first four bytes are the length prefix, so the stream starts at offset 4 and
            // spans the remaining length minus 4 bytes.
            using var zip = new GZipStream(new MemoryStream(data, 4, data.Length - 4), CompressionMode.Decompress);
            return XElement.Load(zip);
        }

        /// <summary>
        /// Installs a local queue whose port name is the queue name plus ".prn". It fails the test
        /// on a nonzero exit code and returns the tool's output for message checks.
        /// </summary>
        static string Install(string queue, string cfg)
        {
            var run = Cli.Run("install", "-f", Cli.Inf(), "-t", "Local", "-p", queue + ".prn", "-n", queue, "--cfg", cfg);
            Assert.Equal(0, run.Code);
            return run.Output;
        }

        [Fact]
        public void InstallAppliesPrintingPhysicalAndLockedFeaturesOfTheCfg()
        {
            Host.Reset();
            // The second Cfg argument is the physical section. DuplexUnit there drives the config
            // property and physical registry key checked below, and only Duplex carries the lock
            // attribute.
            string cfg = Cfg(F("Duplex", "Two Sided Long Edge", "", " lock=\"TRUE\"") + F("ColorMode", "High Quality CMYK Grayscale") + F("PaperSize", "ISOA4")
                + F("CopyCount", "3") + F("NUpChoice", "TwoUp", F("NUpPageOrderChoice", "DownThenRight") + F("NUpBordersChoice", "PrintBorders"))
                + F("Watermarks", "Top Secret", F("WMColor", "Red") + F("WMFormat", "None") + F("Message", "Top Secret"))
                + F("PageWatermarkPlacementOffsetWidth", "2") + F("Device Margin", "50") + F("Custom Paper Size", "Custom", F("Maximum Sheet size(Width)", "11.69") + F("Maximum Sheet size(Length)", "17")
                + F("Minimum Sheet size(Width)", "3") + F("Minimum Sheet size(Length)", "5")) + F("Stapling", "StapleTopLeft"),
                F("DuplexUnit", "Installed"));
            Assert.Contains("Successfully applied preconfigured Printing settings.", Install("P1", cfg));

            XElement ticket = Ticket("P1");
            Assert.Equal("psk:TwoSidedLongEdge", Option(ticket, "psk:JobDuplexAllDocumentsContiguously"));
            Assert.Equal("psk:Grayscale", Option(ticket, "psk:PageOutputColor"));
            Assert.Equal("psk:ISOA4", Option(ticket, "psk:PageMediaSize"));
            Assert.Equal("3", Parameter(ticket, "psk:JobCopiesAllDocuments"));
            // The TwoUp choice appears as a PagesPerSheet scored property of 2, not as an option
            // name.
            Assert.Equal("2", ticket.Descendants(psf + "ScoredProperty").First(s => (string)s.Attribute("name") == "psk:PagesPerSheet").Value);
            Assert.Equal("psk:BottomRight", Option(ticket, "psk:PresentationDirection"));
            Assert.Equal("ns0000:On", Option(ticket, "ns0000:NUpBorders"));
            Assert.Equal("psk:Text", Option(ticket, "psk:PageWatermark"));
            // The first Value element inside the decompressed job-extension ticket is expected to
            // be "2".
            Assert.Equal("2", JobExt("P1").Descendants(psf + "Value").First().Value);

            var properties = Cli.Json("printers", "P1", "properties.json");
            Assert.Equal("Installed", (string)properties["Config:CONFIG_DuplexMode"]);
            // The property name is read exactly as the tool writes it; a margin of 50 in the cfg
            // is expected to map to edge-to-edge.
            Assert.Equal("MarginEdgeToEdge", (string)properties["JobDeviceMarigin"]);
            // Each custom limit is one string combining the nested width and length values; for
            // example, 11.69 and 17 give custom_max_11.69x17in.
            Assert.Equal("custom_max_11.69x17in", (string)properties["Custom_MaximumSheetSize"]);
            Assert.Equal("custom_min_3x5in", (string)properties["Custom_MinimumSheetSize"]);
            Assert.Contains("displayname=\"Top Secret\"", (string)properties["CustomWatermarks"]);
            Assert.Contains("<ns0000:PageWatermarkPlacementOffsetWidth>2<", (string)properties["CustomWatermarks"]);
            // Only the locked Duplex feature appears in the policy JSON, keyed by its print schema
            // name.
            Assert.Equal("{\"Policy\":[{\"policyid\":\"psk:JobDuplexAllDocumentsContiguously\",\"lock\":\"true\"}]}", (string)properties["DCU_policy"]);

            Assert.Equal("Installed", Registry.LocalMachine.OpenSubKey(QueueKey + @"P1\DMCDriverData\Physical").GetValue("DuplexUnit"));
            // The lock data key must hold Duplex and nothing else, so unlocked features are not
            // recorded as locked.
            Assert.Equal(new[] { "Duplex" }, Registry.LocalMachine.OpenSubKey(QueueKey + @"P1\DMCLockData\Printing").GetValueNames());
            Assert.Equal(1, Registry.LocalMachine.OpenSubKey(QueueKey + @"P1\ConfigurationData\printing").GetValue("Duplex_Locked"));
            // An unsupported feature does not fail the install; it is only written to the log.
            Assert.Contains("Unsupported Feature - Stapling", File.ReadAllText(logger.LogFile));

            // N-up without its page-order and border choices, and a message with no watermark format.
            Install("P2", Cfg(F("NUpChoice", "TwoUp") + F("Watermarks", "Top Secret", F("Message", "Top Secret")) + F("PaperSize", "ISOA4")));
            // Even with those sub-features left out, the paper size must still apply, and the
            // message alone still becomes watermark text.
            Assert.Equal("psk:ISOA4", Option(Ticket("P2"), "psk:PageMediaSize"));
            Assert.Contains("<psk:PageWatermarkTextText>Top Secret<", (string)Cli.Json("printers", "P2", "properties.json")["CustomWatermarks"]);
        }

        [Theory]
        [InlineData("Release at Printer", "ns0000:PrivateSecureNoPIN", "ns0000:NoEncryption")]
        [InlineData("Password Release", "ns0000:PrivateSecureEncryptJob", "ns0000:SecureEncryption")]
        [InlineData("PIN Release", "ns0000:PrivateSecurePINtoPrint", "ns0000:NoEncryption")]
        public void JobStorageWritesEachReleaseModeIntoTheJobTicket(string mode, string privateSecure, string encryption)
        {
            Host.Reset();
            // Builds the extra nested features for each mode: PIN Release adds Store Job and a
            // PIN, Password Release adds a password, and Release at Printer adds nothing. All of
            // them sit under the chosen Release Mode option beside the user and job names.
            string extra = mode == "PIN Release" ? F("Store Job", "On") + F("PIN", "1234") : mode == "Password Release" ? F("Password", "secret") : "";
            Install("J1", Cfg(F("Release Mode", mode, extra + F("User Name", "alice") + F("Job Name", "Auto Job Name"))));
            XElement jobExt = JobExt("J1");
            Assert.Equal(privateSecure, Option(jobExt, "ns0000:JobStoragePrivateSecure"));
            Assert.Equal(encryption, Option(jobExt, "ns0000:JobEncryptionMode"));
            Assert.Equal("ns0000:UserNameCustom", Option(jobExt, "ns0000:JobStorageUserName"));
            Assert.Equal("alice", Parameter(jobExt, "ns0000:UserName"));
            Assert.Equal("ns0000:JobNameAuto", Option(jobExt, "ns0000:JobStorageJobName"));
            // Because Parameter gives null when absent, the PIN and the password must each appear
            // only for their own mode.
            Assert.Equal(mode == "PIN Release" ? "1234" : null, Parameter(jobExt, "ns0000:PIN"));
            Assert.Equal(mode == "Password Release" ? "secret" : null, Parameter(jobExt, "ns0000:Password"));
        }

        [Fact]
        public void ScaleSpecialPagesJobCommandsShortcutsAndPresetsReachTheQueue()
        {
            Host.Reset();
            // Two nesting levels: User Name, Host Name and UUID sit under Remove Specific, which
            // itself sits under the Job Commands Removal option.
            Install("G1", Cfg(F("Scale or Resize", "Scale Manually", F("Scale", "150"))
                + F("Special Pages", "Front Cover", F("Blank or Preprinted", "Blank") + F("Paper Type", "Plain") + F("Paper Source", "Tray 1"))
                + F("Job Commands Removal", "Remove Specific Command", F("Job Accounting Attributes", "Remove Specific", F("User Name", "Remove") + F("Host Name", "Remove") + F("UUID", "Remove")))
                + F("PrintingShortcuts", "Labels", "<option>Labels</option>")));
            XElement ticket = Ticket("G1");
            Assert.Equal("psk:CustomSquare", Option(ticket, "psk:PageScaling"));
            Assert.Equal("150", Parameter(ticket, "psk:PageScalingScale"));
            Assert.Equal("ns0000:RemoveSpecificCommands", Option(ticket, "ns0000:JobCommandsRemoval"));
            // The three removed attributes are expected to collapse into one range string.
            Assert.Equal("1-2,5", Parameter(ticket, "ns0000:JobAcctRangeCommandValue"));
            // The chosen shortcut becomes the ticket's first Property value, prefixed with an
            // underscore.
            Assert.Equal("_Labels", ticket.Elements(psf + "Property").First().Value);
            XElement jobExt = JobExt("G1");
            Assert.Equal("ns0000:BlankCover", Option(jobExt, "ns0000:DocumentCoverFront"));
            Assert.Equal("Tray 1", Parameter(jobExt, "ns0000:DocumentCoverFrontPageMediaInputBin"));
            var presets = XElement.Parse((string)Cli.Json("printers", "G1", "properties.json")["PresetsFromDCU"]);
            Assert.Equal("Labels", (string)presets.Elements().First().Attribute("name"));
            // The shortcut becomes the first preset and appears exactly once, while other presets
            // such as Envelopes stay in the list.
            Assert.Single(presets.Elements(), p => (string)p.Attribute("name") == "Labels");
            Assert.Contains(presets.Elements(), p => (string)p.Attribute("name") == "Envelopes" && (string)p.Attribute("Value") == "_Envelope_PCL6");

            // This second queue covers the other branches: fitting to a named paper size, and
            // blank pages inserted before a page range.
            Install("G2", Cfg(F("Scale or Resize", "Print document on", F("Paper Size", "ISOA4") + F("Scale to fit", "On"))
                + F("Special Pages", "Insert Blank Pages", F("Position", "Before Page(s)") + F("Pages", "2-3") + F("Paper Type", "Plain") + F("Paper Source", "Tray 2"))));
            ticket = Ticket("G2");
            Assert.Equal("ns0000:FitApplicationImageableSizeToPageImageableSize", Option(ticket, "psk:PageScaling"));
            Assert.Equal("psk:Center", Option(ticket, "psk:ScaleOffsetAlignment"));
            Assert.Equal("psk:ISOA4", Parameter(ticket, "ns0000:PageScalingTargetMediaSizeName"));
            // Before Page(s) is expected to set the before flag to "1", with the page range kept
            // as written.
            Assert.Equal("1", Parameter(JobExt("G2"), "ns0000:BlankSheetExceptionBefore"));
            Assert.Equal("2-3", Parameter(JobExt("G2"), "ns0000:BlankSheetExceptionUsageApplyPageRange"));
        }

        [Fact]
        public void UpdateAppliesCfgBidiAndPdlToAnExistingQueue()
        {
            Host.Reset();
            // The queue starts with a locked Duplex so the update can show that a cfg without that
            // lock clears the policy.
            Install("U1", Cfg(F("Duplex", "Two Sided Long Edge", "", " lock=\"TRUE\"")));
            var run = Cli.Run("update", "-n", "U1", "--cfg", Cfg(F("PaperSize", "ISOA4"), F("Tray3", "Installed")));
            Assert.Equal(0, run.Code);
            Assert.Equal("psk:ISOA4", Option(Ticket("U1"), "psk:PageMediaSize"));
            var properties = Cli.Json("printers", "U1", "properties.json");
            // The new cfg locks nothing, so the policy is reset to an empty JSON object.
            Assert.Equal("{ }", (string)properties["DCU_policy"]);
            Assert.Equal("Installed", (string)properties["Config:CONFIG_Tray3"]);

            // With no device file for the queue, the bidi update reports a fetch failure; writing
            // one under the devices folder makes the next call succeed.
            Assert.Contains("Failed to fetch printer configuration.", Cli.Run("update", "-n", "U1", "--bidi").Output);
            Directory.CreateDirectory(Path.Combine(Host.Root, "devices"));
            // This bidi response reports the duplex unit as false, which the later properties
            // check expects to see as NotInstalled.
            File.WriteAllText(Path.Combine(Host.Root, "devices", "U1.xml"), "<A><Schema name=\"\\Printer.Configuration.DuplexUnit:Installed\"><BIDI_BOOL>false</BIDI_BOOL></Schema></A>");
            Assert.Contains("Printer Configuration updated", Cli.Run("update", "-n", "U1", "--bidi").Output);
            // A PDL with a mismatched identifier is rejected and the user PDL stays unchanged;
            // forcepdl then applies PCL6 with exit code 0.
            Assert.Contains("CID has a mismatch", Cli.Run("update", "-n", "U1", "--pdl", "PCL3").Output);
            Assert.NotEqual("Product_PCL3", (string)Cli.Json("printers", "U1", "properties.json")["UserDefinedPDL"]);
            Assert.Equal(0, Cli.Run("update", "-n", "U1", "--pdl", "PCL6", "--forcepdl").Code);
            properties = Cli.Json("printers", "U1", "properties.json");
            Assert.Equal("NotInstalled", (string)properties["Config:CONFIG_DuplexMode"]);
            Assert.Equal("Product_PCL6", (string)properties["UserDefinedPDL"]);

            // Each invalid call exits with code 100 and its own message: a missing cfg file, an
            // unknown queue, or no update option at all.
            var missingCfg = Cli.Run("update", "-n", "U1", "--cfg", "/nonexistent/x.cfg");
            Assert.Equal(100, missingCfg.Code);
            Assert.Contains("CFG File does not exist", missingCfg.Output);
            var missingQueue = Cli.Run("update", "-n", "Nope", "--cfg", Cfg(F("PaperSize", "ISOA4")));
            Assert.Equal(100, missingQueue.Code);
            Assert.Contains("Queue Nope does not exist.", missingQueue.Output);
            var noOption = Cli.Run("update", "-n", "U1");
            Assert.Equal(100, noOption.Code);
            Assert.Contains("Please provide a valid option.", noOption.Output);
        }
    }
}
