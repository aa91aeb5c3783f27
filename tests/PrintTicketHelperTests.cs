/*
 * Drives the print ticket helper through its cache-and-apply cycle. The helper copies a queue's
 * default ticket and capabilities into a work folder, the test edits the cached XML, and applying
 * it back must update both the default and user tickets. A second test does the same for
 * migration, with a per-queue dictionary and a feature list that maps options.
 */
using IXVEVO.Driver.Tools.PowershellCmdProcessor;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using Xunit;

namespace Tests
{
    public class PrintTicketHelperTests
    {
        static readonly XNamespace psf = "http://schemas.microsoft.com/windows/2003/08/printing/printschemaframework";

        /// <summary>
        /// Searches only top-level Feature elements, then takes the first Option anywhere below the
        /// match, even a nested one.
        /// </summary>
        static string Option(string file, string feature) =>
            (string)XElement.Load(file).Elements(psf + "Feature").First(f => (string)f.Attribute("name") == feature).Descendants(psf + "Option").First().Attribute("name");

        [Fact]
        public void CachesTicketsAndCapabilitiesAndAppliesATicketBack()
        {
            Host.Reset();
            string queue = Queues.Add("Q1");
            var helper = new PrintTicketHelper();
            string folder = helper.CreatePTFolder("PTtest");
            Assert.True(helper.CachePTForQueue("Q1"));
            Assert.True(helper.CachePrintCapability("Q1"));
            // Cached files are named IncomingPT_<kind>_<queue>.xml and IncomingPC_<queue>.xml
            // inside the folder the helper created.
            string cached = folder + @"\IncomingPT_Default_Q1.xml";
            Assert.True(File.Exists(folder + @"\IncomingPC_Q1.xml"));
            string text = File.ReadAllText(cached).Replace("psk:NorthAmericaLetter", "psk:ISOA4");
            File.WriteAllText(cached, text);
            Assert.True(helper.ApplyPTOnQueue("Q1"));
            Assert.Equal("psk:ISOA4", Option(Path.Combine(queue, "default.xml"), "psk:PageMediaSize"));
            Assert.Equal("psk:ISOA4", Option(Path.Combine(queue, "user.xml"), "psk:PageMediaSize"));
            // Caching a queue that does not exist gives false instead of throwing.
            Assert.False(helper.CachePTForQueue("Missing"));
            Assert.True(helper.CleanupPTFolder());
            Assert.False(Directory.Exists(folder));
        }

        [Fact]
        public void AppliesMigratedTicketsWithRenamesAndFeatureListMapping()
        {
            Host.Reset();
            string queue = Queues.Add("M1");
            string work = Host.TempDir();
            string old = Directory.GetCurrentDirectory();
            // The feature list is written to the working directory the helper is told to use, so
            // the directory is switched here and restored in finally to keep other tests
            // unaffected.
            Directory.SetCurrentDirectory(work);
            try
            {
                // Maps the Grayscale option of PageOutputColor to Monochrome when the ticket is
                // applied.
                File.WriteAllText("FeatureList.json", "{ \"Features\": { \"psk:PageOutputColor\": [ \"psk:PageOutputColor\", { \"psk:Grayscale\": \"psk:Monochrome\" } ] } }");
                var helper = new PrintTicketHelper { InCurrentDirectory = true };
                string folder = helper.CreatePTFolder(InstallerConstants.MigrationPTFolder);
                var dict = new Dictionary<string, Dictionary<string, string>> { ["M1"] = new Dictionary<string, string> { ["PortType"] = "Local" } };
                Assert.True(helper.CachePTForQueue(dict));
                foreach (string kind in new[] { "User", "Default" })
                {
                    string file = folder + @"\IncomingPT_" + kind + "_M1.xml";
                    // Both the User and Default cached tickets are edited, so the PLAIN-to-Plain
                    // rename and the Grayscale mapping can be checked in both saved files.
                    File.WriteAllText(file, File.ReadAllText(file).Replace("psk:AutoSelect", "ns0000:PLAIN").Replace("psk:Color", "psk:Grayscale"));
                }
                Assert.True(helper.ApplyPTOnQueue(dict));
                string saved = Path.Combine(queue, "default.xml");
                Assert.Equal("psk:Plain", Option(saved, "psk:PageMediaType"));
                Assert.Equal("psk:Monochrome", Option(saved, "psk:PageOutputColor"));
                // The saved default ticket must also keep a DocumentNUp feature after migration.
                Assert.Contains(XElement.Load(saved).Elements(psf + "Feature"), f => (string)f.Attribute("name") == "psk:DocumentNUp");
                Assert.Equal("psk:Monochrome", Option(Path.Combine(queue, "user.xml"), "psk:PageOutputColor"));
            }
            finally
            {
                Directory.SetCurrentDirectory(old);
            }
        }
    }
}
