/*
 * Loads a printer configuration XML file and turns the settings under its "current" section into a
 * flat list of Feature objects. When asked, it hands that list to RegistryWriter for the named
 * print queue. SetFeatures must run first: it loads the shared Root element that
 * PopulateFeatureList reads. It also drops from FeatureMapper.Presets every preset whose name
 * appears as option text in the file. Nested features are flattened recursively, following only
 * the branch of the currently selected option.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using System.Collections.Generic;
using IXVEVO.Driver.Tools.PowershellCmdProcessor;

namespace IXVEVO.Driver.Tools.PrinterSettings
{
    public class PreConfigurationSettings
    {
        XElement Root;
        public List<Feature> FeatureList;
        private string CfgFileName;
        public string PrinterQueueName;
        private bool IsWriteToRegistry;
        /// <summary>
        /// Only stores the arguments; nothing is read until SetFeatures is called.
        /// </summary>
        public PreConfigurationSettings(string CfgFileName, string PrinterQueueName, bool IsWriteToRegistry)
        {
            FeatureList = new List<Feature>();
            this.CfgFileName = CfgFileName;
            this.PrinterQueueName = PrinterQueueName;
            this.IsWriteToRegistry = IsWriteToRegistry;
        }

        public bool SetFeatures()
        {
            if (File.Exists(CfgFileName))
            {
                try
                {
                    Root = XElement.Load(CfgFileName);
                    // Comments are removed so that FirstNode and Nodes() reach the text nodes
                    // instead of a comment placed ahead of them.
                    Root.DescendantNodes().OfType<XComment>().Remove();
                    // Each option element contributes its first trimmed text node, and options
                    // without text are skipped; comparison ignores case, so "Draft" and "draft"
                    // count once.
                    HashSet<string> availablePresets = new HashSet<string>(
                            Root.Descendants("option")
                                .Select(e => e.Nodes().OfType<XText>().Select(t => t.Value.Trim()).FirstOrDefault())
                                .Where(text => !string.IsNullOrEmpty(text)),StringComparer.OrdinalIgnoreCase);
                    // If Presets held "A" and "B" and the file has an option reading "b", only "A"
                    // remains.
                    FeatureMapper.Presets = FeatureMapper.Presets
                        .Where(p => !availablePresets.Contains(p))
                        .ToList();
                }
                catch (Exception e)
                {
                    Console.WriteLine("Incorrect xml format : {0}", e.Message);
                    return false;
                }
                PopulateFeatureList();
                // The registry is written only after the whole list has been built.
                if (IsWriteToRegistry)
                    new RegistryWriter(FeatureList, PrinterQueueName).WriteToRegistry();
            }
            else
            {
                Console.WriteLine("CFG File does not exist");
                logger.Error("CFG File does not exist", "SetFeatures", 67);
                return false;
            }
            return true;
        }

        private void PopulateFeatureList()
        {
            List<string> FeatureTypes = new List<string>();
            FeatureTypes.Add("printing");
            FeatureTypes.Add("physical");

            // An empty prefix keeps top-level features under their bare names.
            string FeatureName = "";
            // "printing" is processed before "physical", so the list keeps that order. A failure
            // in one group keeps the features already added and still lets the other group run.
            foreach (string ft in FeatureTypes)
            {
                try
                {
                    // Takes the direct children of every printing or physical element found
                    // anywhere under any current element.
                    var PrintFeatures = Root.Descendants("current")
                        .Descendants(ft)
                        .Elements();

                    if (PrintFeatures.Any())
                    {
                        AddFeaturesToList(PrintFeatures, FeatureName, ft);
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("{0}", e.Message);
                }

            }
        }

        private void AddFeaturesToList(IEnumerable<XElement> Features, string FeatureName, string FeatureType)
        {
            foreach (XElement FeatureElement in Features)
            {
                string FeatName = FeatureElement.FirstNode.ToString().Trim();
                // Names chain through the levels: "Color" under "Mode" becomes "Mode_Color", and a
                // child "Depth" of that becomes "Mode_Color_Depth".
                if (FeatureName != "")
                {
                    FeatName = FeatureName + "_" + FeatureElement.FirstNode.ToString().Trim();
                }
                Feature f = new Feature(FeatureElement, FeatName, FeatureType);
                FeatureList.Add(f);
                if (FeatureElement.Descendants("feature") != null)
                {
                    IEnumerable<XElement> subFeatures = null;
                    string ownName = FeatureElement.FirstNode.ToString().Trim();
                    // This is the same choice the Feature constructor makes. Child features come
                    // only from option elements whose first-node text equals the selected value,
                    // so unselected branches are ignored.
                    if (ownName.Equals("Image Path") || ownName.Equals("Image Name"))
                    {
                        subFeatures = FeatureElement
                          .Elements("option")
                          .Select(el => new { el, CurrentFeature = el.FirstNode.ToString().Trim() })
                          .Where(e => e.CurrentFeature == FeatureElement.Element("option").Value)
                          .Select(e => e.el)
                          .Elements("feature");
                    }
                    else
                    {
                        subFeatures = FeatureElement
                        .Elements("option")
                        .Select(el => new { el, CurrentFeature = el.FirstNode.ToString().Trim() })
                        .Where(e => e.CurrentFeature == FeatureElement.Element("current_option").Value)
                        .Select(e => e.el)
                        .Elements("feature");
                    }
                    // Recursion stops once no matching option holds feature children, because an
                    // empty sequence adds nothing.
                    AddFeaturesToList(subFeatures, FeatName, FeatureType);
                }

            }

        }

        /// <summary>
        /// Returns the same list instance that SetFeatures filled, not a copy.
        /// </summary>
        public List<Feature> GetFeatures()
        {
            return FeatureList;
        }
    }
}
