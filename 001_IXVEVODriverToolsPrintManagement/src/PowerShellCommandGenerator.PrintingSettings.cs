/*
 * Edits a print queue's cached default print ticket to match a list of configured features, then
 * applies that ticket back to the queue. The cached ticket and the queue's print capabilities are
 * loaded as XDocuments. Each feature, in list order, then takes one of several paths: its ticket
 * XML is rewritten, nodes are copied in from the capabilities, the compressed JobExtPT sub-ticket
 * is rewritten, a PowerShell set-property command runs, or the value is buffered until its group
 * is complete and a helper applies the group. The ticket file is saved after most edits. Buffered
 * removals, locks and presets follow the loop, and applying the ticket to the queue comes last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using IXVEVO.Driver.Tools.PowershellCmdProcessor;
using Feature = IXVEVO.Driver.Tools.PrinterSettings.Feature;

namespace IXVEVO.Driver.Tools.PrintManagementLib
{
    public partial class PowerShellCommandGenerator : IPowerShellCommandGenerator
    {
        // Enables setting of printing settings for a give queue.
        // Returns void as the PowerShell commands executed doesn't serve any value.
        public void ApplyPrintingSettings(List<Feature> printingFeatures, List<Feature> LockedFeatures, string QueueName)
        {
            // The TryGetValue lookups below all write into featureValue and optionValue. A value
            // read later therefore always comes from the most recent lookup, not from the one made
            // for the current branch.
            string featureValue = null;
            string optionValue = null;
            // Guards the watermark branch, so that only the first watermark feature that reaches
            // the PageWatermark path rebuilds the watermark. Any later watermark entries skip it.
            bool isWaterMarkSet = false;
            // The N-up borders option, pages per sheet and page order are collected across the
            // whole feature list whenever a NUpChoice entry is seen. They are then written
            // together into the JobExtPT sub-ticket.
            string nUpBorders = null;
            int PagesPerSheet = 0;
            string nUpPageOrder = null;
            // Maps the word part of a NUpChoice option to a page count. For example, "FourUp" has
            // its last two characters cut, leaving "Four", which maps to 4. Any other word leaves
            // PagesPerSheet at its previous value, which is 0 at first, and that value is still
            // written to the ticket.
            Dictionary<string, int> NUpChoiceMap = new Dictionary<string, int>() {
                {"One",1 },
                {"Two",2 },
                {"Four",4 },
                {"Six",6 },
                {"Nine",9},
                {"Sixteen",16}
            };
            // Counts and stores the job storage entries seen so far, keyed by feature name.
            // Dictionary.Add throws if the same name arrives twice, and the outer catch then ends
            // the whole run.
            int jobStorage = 0;
            Dictionary<string, string> DictJobStorageDetails = new Dictionary<string, string>();
            // Counts and stores the Scale or Resize entries by feature name, so the group is
            // applied once its expected number of entries has arrived.
            int scaleOrresize = 0;
            Dictionary<string, string> DictScaleOrResizeDetails = new Dictionary<string, string>();
            // Job command removal entries are stored with the indexer, so a repeated name
            // overwrites the earlier value instead of throwing. The group is applied once, after
            // the loop.
            Dictionary<string, string> DictJobCmdsRemoval = new Dictionary<string, string>();
            // Set when a Fold option other than FoldOff is applied. The "Fold_Max Sheets Per Set"
            // entry is written only while this flag is true, so it must come after Fold in the
            // list.
            bool maxSheetPerSet = false;
            // Names that have already been handled. A later feature with a name already in this
            // list skips all of the general handling below, so the first occurrence of a name
            // wins.
            List<string> AppliedFeatures = new List<string>();
            // The folder path is used both for the cached file paths and by the group helpers. A
            // null result stops the method before any ticket work.
            string PTFolderIncomingCfg = PrintTicketHelperObj.CreatePTFolder(InstallerConstants.InstallerPTFolder);
            // Special Pages values are kept by position, not by name. The first value decides how
            // many entries make a complete group.
            int inCounter = 0;
            List<string> SpecialPagesvalues = new List<string>();
            // Runs before the folder check, so the preset XML is applied even when folder creation
            // or caching fails and nothing else happens.
            ApplyPresetXml(QueueName);


            // Continue only if the InstallerPrintTickets folder is available
            if (PTFolderIncomingCfg != null)
            {
                // When the folder is null, the method returns silently from this level and the
                // queue is left untouched.
                logger.Info("InstallPrintTickets folder created.");

                // Both caches must succeed. The && short-circuits, so capabilities are not cached
                // if caching the ticket fails, and in either case the method ends without an error
                // here.
                if (PrintTicketHelperObj.CachePTForQueue(QueueName) && PrintTicketHelperObj.CachePrintCapability(QueueName))
                {
                    logger.Info("Successfully cached Print Ticket and Print Capabilities.");

                    // File locations of the cached Print Tickets
                    string PTINCFGFilePath = PTFolderIncomingCfg + @"\" + "IncomingPT_Default_" + QueueName + ".xml";
                    // The capabilities file is read in order to find valid options and scored
                    // properties, which are then copied into the ticket.
                    string PCINCFGFilePath = PTFolderIncomingCfg + @"\" + "IncomingPC_" + QueueName + ".xml";

                    // Loads the xml file in an object of XDocument class for manipulation
                    try
                    {
                        // docInCfg is the working ticket. It is edited in place and saved back to
                        // PTINCFGFilePath after most changes. docPCInCfg is pruned in memory by
                        // some branches but is never saved.
                        XDocument docInCfg = XDocument.Load(PTINCFGFilePath);
                        XDocument docPCInCfg = XDocument.Load(PCINCFGFilePath);

                        // Every element lookup is qualified with this print schema framework
                        // namespace. xsi supplies the type attribute on each new Value element
                        // created below.
                        XNamespace ns = "http://schemas.microsoft.com/windows/2003/08/printing/printschemaframework";
                        XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";

                        // Iterates through the features received in the json file for configuration
                        foreach (Feature feature in printingFeatures)
                        {
                            // Only the exact name "PrintingShortcuts" with a featureMap entry
                            // takes this path. Names that merely contain it, such as sub-settings,
                            // fall to the else branch and are renamed there.
                            if (feature.FeatureName.Equals("PrintingShortcuts") && FeatureMapper.featureMap.TryGetValue(feature.FeatureName, out featureValue))
                            {
                                // The shortcut lives as a Property in the ticket. First throws if
                                // no Property carries the mapped name, and the outer catch then
                                // ends the run.
                                XElement PTFeatureNode = docInCfg.Root.Descendants(ns + "Property").Where(item => item.Attribute("name").Value == featureValue).First();
                                XElement PTValueNode = PTFeatureNode.Descendants(ns + "Value").First();
                                // A mapped option name is written as it is. Otherwise the raw
                                // option is prefixed with an underscore, so a shortcut option of
                                // "3" becomes "_3".
                                FeatureMapper.optionMap.TryGetValue(feature.CurrentOption, out optionValue);
                                if (optionValue != null)
                                {
                                    PTValueNode.SetValue(optionValue);
                                }
                                else // Fall back to the numeric shortcut value
                                {
                                    string numericValue = "_" + feature.CurrentOption;
                                    PTValueNode.SetValue(numericValue);
                                }
                                // Saves the changes in the modified IncomingPT_Default file
                                docInCfg.Save(PTINCFGFilePath);
                                AppliedFeatures.Add(feature.FeatureName);
                            }
                            else
                            {
                                // NUpChoice rescans the entire feature list, so its page order and
                                // border entries take effect whatever their position. No continue
                                // follows, so NUpChoice can also reach the general mapping below.
                                if (feature.FeatureName.Equals("NUpChoice"))
                                {
                                    // Find the compressed job extension Print Ticket
                                    var parameterInitsForJobextPT = docInCfg.Descendants(ns + "ParameterInit").Where(item => item.Attribute("name").Value == "ns0000:JobExtPT");
                                    XElement ftExt;
                                    if (parameterInitsForJobextPT.Any())
                                    {
                                        ftExt = parameterInitsForJobextPT.First();
                                        var ftJson = ftExt.Value;
                                        string decompressedJobExtPT = StringCompressor.DecompressString(ftJson);

                                        // Parse the XML data
                                        XElement ptModified = XElement.Parse(decompressedJobExtPT);


                                        foreach (Feature feature1 in printingFeatures)
                                        {
                                            if (feature1.FeatureName.Equals("NUpChoice"))
                                            {
                                                // Cuts the last two characters, so "SixteenUp"
                                                // becomes "Sixteen", which maps to 16. An option
                                                // shorter than two characters makes Substring throw,
                                                // and the outer catch then ends the run.
                                                string modified = feature1.CurrentOption.Substring(0, feature1.CurrentOption.Length - 2);
                                                if (NUpChoiceMap.ContainsKey(modified))
                                                {
                                                    PagesPerSheet = NUpChoiceMap[modified];
                                                }
                                            }
                                            // The page order and border options are translated
                                            // through optionMap. Their results are read below and
                                            // fall back to the sub-ticket's current option names.
                                            if (feature1.FeatureName.Equals(@"NUpChoice_NUpPageOrderChoice"))
                                            {
                                                FeatureMapper.optionMap.TryGetValue(feature1.CurrentOption, out optionValue);
                                                nUpPageOrder = optionValue;
                                            }
                                            if (feature1.FeatureName.Equals(@"NUpChoice_NUpBordersChoice"))
                                            {
                                                FeatureMapper.optionMap.TryGetValue(feature1.CurrentOption, out optionValue);
                                                nUpBorders = optionValue;
                                            }
                                        }

                                        // When the sub-ticket has no DocumentNUp feature, it is
                                        // recompressed and written back unchanged.
                                        IEnumerable<XElement> nUpFeature = ptModified.Descendants(ns + "Feature").Where(item => item.Attribute("name").Value == @"psk:DocumentNUp");
                                        if (nUpFeature.Any())
                                        {
                                            IEnumerable<XElement> scoredProperty = nUpFeature.Descendants(ns + "ScoredProperty").Where(item => item.Attribute("name").Value == "psk:PagesPerSheet");
                                            XElement scoredPropertyValue = scoredProperty.Descendants(ns + "Value").First();
                                            // SetValue writes the integer as text, so 4 pages per
                                            // sheet becomes "4" inside the PagesPerSheet Value.
                                            scoredPropertyValue.SetValue(PagesPerSheet);

                                            // First throws if the DocumentNUp feature has no
                                            // PresentationDirection child. The removed option
                                            // element keeps its attributes, so its name can still
                                            // be read for the fallback on the next line.
                                            XElement nUpPresentationDirection = nUpFeature.Descendants(ns + "Feature").Where(item => item.Attribute("name").Value == "psk:PresentationDirection").First();
                                            XElement nUpOption = nUpPresentationDirection.Descendants(ns + "Option").First();
                                            nUpOption.Remove();
                                            // A page-order option that does not map through
                                            // optionMap keeps the ticket's current one. The old
                                            // Option is removed and a new one appended rather than
                                            // renamed.
                                            XElement nUpPresentationDirectionNew = new XElement(ns + "Option", new XAttribute("name", nUpPageOrder ??= (string)nUpOption.Attribute("name")));
                                            nUpPresentationDirection.Add(nUpPresentationDirectionNew);

                                            // Same pattern for borders: First throws if there is
                                            // no NUpBorders feature or option. The ??= also stores
                                            // the fallback in nUpBorders, so the check below sees
                                            // the final option.
                                            XElement nUpBorder = nUpFeature.Descendants(ns + "Feature").Where(item => item.Attribute("name").Value == "ns0000:NUpBorders").First();
                                            XElement nUpBorderOption = nUpBorder.Descendants(ns + "Option").First();
                                            nUpBorderOption.Remove();
                                            // The same holds for the border option, whose value
                                            // also decides below whether a border width is added.
                                            XElement nUpNUpBordersChoiceNew = new XElement(ns + "Option", new XAttribute("name", nUpBorders ??= (string)nUpBorderOption.Attribute("name")));
                                            nUpBorder.Add(nUpNUpBordersChoiceNew);

                                            // The border width is added only when the final border
                                            // option is On, whether that came from the mapped
                                            // option or the ticket's current one. The width is
                                            // created with a parameter reference and an initial
                                            // value of 0.
                                            if (nUpBorders == "ns0000:On")
                                            {
                                                XElement BorderWidth = new XElement(ns + "ScoredProperty", new XAttribute("name", "ns0000:BorderWidth"));
                                                BorderWidth.Add(new XElement(ns + "ParameterRef", new XAttribute("name", "ns0000:DocumentNUpPageBorderWidth")));

                                                nUpNUpBordersChoiceNew.Add(BorderWidth);

                                                // Add a new ParameterInit element for the border width
                                                XElement newParameterInit = new XElement(ns + "ParameterInit", new XAttribute("name", "ns0000:DocumentNUpPageBorderWidth"));
                                                newParameterInit.Add(new XElement(ns + "Value", new XAttribute(xsi + "type", "xsd:integer")));
                                                newParameterInit.Element(ns + "Value").SetValue(0);

                                                // Append the new ParameterInit element to the ptModified document
                                                ptModified.Add(newParameterInit);
                                            }
                                        }

                                        // Compress the modified ptModified back into a string
                                        var jextPtModified = StringCompressor.CompressString(ptModified.ToString());

                                        // Find the ParameterInit element by its name attribute
                                        IEnumerable<XElement> parameterInitsPC = docInCfg.Descendants(ns + "ParameterInit").Where(item => item.Attribute("name").Value == "ns0000:JobExtPT");
                                        if (parameterInitsPC.Any())
                                        {
                                            // Find the Value element within the ParameterInit element
                                            XElement parameterInit = parameterInitsPC.First();
                                            // First throws if the JobExtPT ParameterInit has no
                                            // Value child.
                                            XElement parameterInitValue = parameterInit.Descendants(ns + "Value").First();
                                            // Update the value of the ParameterInit element
                                            parameterInitValue.Value = jextPtModified;
                                            // Save the updated XML
                                            docInCfg.Save(PTINCFGFilePath);
                                        }
                                        else
                                        {
                                            // Add a new ParameterInit element if it doesn't exist
                                            XElement lastChild = docInCfg.Root.Descendants(ns + "ParameterInit").Last();
                                            XElement newParameterInit = new XElement(ns + "ParameterInit", new XAttribute("name", "ns0000:JobExtPT"));
                                            newParameterInit.Add(new XElement(ns + "Value", new XAttribute(xsi + "type", "xsd:string")));
                                            newParameterInit.Element(ns + "Value").SetValue(jextPtModified);

                                            // Insert the new ParameterInit element after the last ParameterInit element
                                            lastChild.AddAfterSelf(newParameterInit);

                                            // Save the updated XML
                                            docInCfg.Save(PTINCFGFilePath);
                                        }
                                    }
                                    else
                                    {
                                        // When the queue's ticket has no JobExtPT, a built-in
                                        // default sub-ticket is used instead. It has one page per
                                        // sheet, RightBottom order, borders Off, and covers, tabs,
                                        // separator pages, manual margin and EJA mode all off or
                                        // none.
                                        XElement ptModified = XElement.Parse(@"<psf:PrintTicket xmlns:psf=""http://schemas.microsoft.com/windows/2003/08/printing/printschemaframework"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" version=""1"" xmlns:ns0000=""http://schemas.hp.com/ptpc/2006/1"" xmlns:psk=""http://schemas.microsoft.com/windows/2003/08/printing/printschemakeywords"" xmlns:bpe=""http://www.adobe.com/bpeschema"" xmlns:hp=""http://schemas.hp.com/ptpc/2006/2""><psf:Feature name=""psk:DocumentNUp""><psf:Option><psf:ScoredProperty name=""psk:PagesPerSheet""><psf:Value xsi:type=""xsd:integer"">1</psf:Value></psf:ScoredProperty></psf:Option><psf:Feature name=""psk:PresentationDirection""><psf:Option name=""psk:RightBottom"" /></psf:Feature><psf:Feature name=""ns0000:NUpBorders""><psf:Option name=""ns0000:Off"" /></psf:Feature></psf:Feature><psf:Feature name=""ns0000:DocumentManualMargin""><psf:Option name=""ns0000:OFF"" /></psf:Feature><psf:Feature name=""ns0000:DocumentEJAMode""><psf:Option name=""ns0000:EJAOff"" /></psf:Feature><psf:Feature name=""ns0000:DocumentCoverFront""><psf:Option name=""ns0000:NoCover"" /></psf:Feature><psf:Feature name=""ns0000:DocumentCoverBack""><psf:Option name=""ns0000:NoCover"" /></psf:Feature><psf:Feature name=""ns0000:DocumentTabPrinting""><psf:Option name=""ns0000:None"" /></psf:Feature><psf:Feature name=""ns0000:JobSeparatorPage""><psf:Option name=""ns0000:None"" /></psf:Feature></psf:PrintTicket>");
                                        // Same rescan as above, so the N-up values are collected
                                        // from the whole list in this branch too.
                                        foreach (Feature feature1 in printingFeatures)
                                        {
                                            if (feature1.FeatureName.Equals("NUpChoice"))
                                            {
                                                // To trim the 'Up' part from the feature selected
                                                string modified = feature1.CurrentOption.Substring(0, feature1.CurrentOption.Length - 2);
                                                if (NUpChoiceMap.ContainsKey(modified))
                                                {
                                                    PagesPerSheet = NUpChoiceMap[modified];
                                                }
                                            }
                                            if (feature1.FeatureName.Equals(@"NUpChoice_NUpPageOrderChoice"))
                                            {
                                                FeatureMapper.optionMap.TryGetValue(feature1.CurrentOption, out optionValue);
                                                nUpPageOrder = optionValue;
                                            }
                                            if (feature1.FeatureName.Equals(@"NUpChoice_NUpBordersChoice"))
                                            {
                                                FeatureMapper.optionMap.TryGetValue(feature1.CurrentOption, out optionValue);
                                                nUpBorders = optionValue;
                                            }
                                        }
                                        // The template always contains DocumentNUp, so this branch
                                        // always edits its pages per sheet, order and border
                                        // options.
                                        IEnumerable<XElement> nUpFeature = ptModified.Descendants(ns + "Feature").Where(item => item.Attribute("name").Value == @"psk:DocumentNUp");
                                        if (nUpFeature.Any())
                                        {
                                            IEnumerable<XElement> scoredProperty = nUpFeature.Descendants(ns + "ScoredProperty").Where(item => item.Attribute("name").Value == "psk:PagesPerSheet");
                                            XElement scoredPropertyValue = scoredProperty.Descendants(ns + "Value").First();
                                            scoredPropertyValue.SetValue(PagesPerSheet);

                                            XElement nUpPresentationDirection = nUpFeature.Descendants(ns + "Feature").Where(item => item.Attribute("name").Value == "psk:PresentationDirection").First();
                                            XElement nUpOption = nUpPresentationDirection.Descendants(ns + "Option").First();
                                            nUpOption.Remove();
                                            // Any page order that does not map keeps the
                                            // template's RightBottom, because the option being
                                            // replaced is read for the fallback.
                                            XElement nUpPresentationDirectionNew = new XElement(ns + "Option", new XAttribute("name", nUpPageOrder ??= (string)nUpOption.Attribute("name")));
                                            nUpPresentationDirection.Add(nUpPresentationDirectionNew);

                                            XElement nUpBorder = nUpFeature.Descendants(ns + "Feature").Where(item => item.Attribute("name").Value == "ns0000:NUpBorders").First();
                                            XElement nUpBorderOption = nUpBorder.Descendants(ns + "Option").First();
                                            nUpBorderOption.Remove();
                                            // Any border value that does not map keeps the
                                            // template's Off, and then no border width is added.
                                            XElement nUpNUpBordersChoiceNew = new XElement(ns + "Option", new XAttribute("name", nUpBorders ??= (string)nUpBorderOption.Attribute("name")));
                                            nUpBorder.Add(nUpNUpBordersChoiceNew);

                                            // Only an On border option adds the BorderWidth scored
                                            // property and its ParameterInit, which starts at 0.
                                            if (nUpBorders == "ns0000:On")
                                            {
                                                XElement BorderWidth = new XElement(ns + "ScoredProperty", new XAttribute("name", "ns0000:BorderWidth"));
                                                BorderWidth.Add(new XElement(ns + "ParameterRef", new XAttribute("name", "ns0000:DocumentNUpPageBorderWidth")));

                                                nUpNUpBordersChoiceNew.Add(BorderWidth);

                                                // Add a new ParameterInit element for the border width
                                                XElement newParameterInit = new XElement(ns + "ParameterInit", new XAttribute("name", "ns0000:DocumentNUpPageBorderWidth"));
                                                newParameterInit.Add(new XElement(ns + "Value", new XAttribute(xsi + "type", "xsd:integer")));
                                                newParameterInit.Element(ns + "Value").SetValue(0);

                                                // Append the new ParameterInit element to the ptModified document
                                                ptModified.Add(newParameterInit);
                                            }
                                        }

                                        // Compress the modified ptModified back into a string
                                        var jextPtModified = StringCompressor.CompressString(ptModified.ToString());

                                        // Find the ParameterInit element by its name attribute
                                        IEnumerable<XElement> parameterInitsPC = docInCfg.Descendants(ns + "ParameterInit").Where(item => item.Attribute("name").Value == "ns0000:JobExtPT");
                                        // The JobExtPT query is lazy. Since no JobExtPT existed
                                        // when this branch was entered, this normally takes the
                                        // else path and creates a new JobExtPT.
                                        if (parameterInitsPC.Any())
                                        {
                                            // Find the Value element within the ParameterInit element
                                            XElement parameterInit = parameterInitsPC.First();
                                            XElement parameterInitValue = parameterInit.Descendants(ns + "Value").First();
                                            // Update the value of the ParameterInit element
                                            parameterInitValue.Value = jextPtModified;
                                            // Save the updated XML
                                            docInCfg.Save(PTINCFGFilePath);
                                        }
                                        else
                                        {
                                            // Add a new ParameterInit element if it doesn't exist
                                            XElement lastChild = docInCfg.Root.Descendants(ns + "ParameterInit").Last();
                                            XElement newParameterInit = new XElement(ns + "ParameterInit", new XAttribute("name", "ns0000:JobExtPT"));
                                            newParameterInit.Add(new XElement(ns + "Value", new XAttribute(xsi + "type", "xsd:string")));
                                            newParameterInit.Element(ns + "Value").SetValue(jextPtModified);

                                            // Insert the new ParameterInit element after the last ParameterInit element
                                            lastChild.AddAfterSelf(newParameterInit);

                                            // Save the updated XML
                                            docInCfg.Save(PTINCFGFilePath);
                                        }
                                    }
                                }
                                // Names such as "PrintingShortcuts_Copycount" are cut at the first
                                // underscore to "Copycount", so shortcut sub-settings go through
                                // the same handling as top-level features. The Feature object
                                // itself is renamed, so later rescans of printingFeatures and the
                                // caller both see the new name. A name with no underscore makes
                                // con[1] throw.
                                if (feature.FeatureName.Contains("PrintingShortcuts"))
                                {
                                    string featurename = feature.FeatureName;
                                    string[] con = featurename.Split(new char[] { '_' }, 2);
                                    feature.FeatureName = con[1];
                                    // Line breaks and tabs are stripped from the option so that
                                    // the map lookups and comparisons below match.
                                    feature.CurrentOption = feature.CurrentOption.Replace("\n", "").Replace("\t", "").Replace("\r", "");
                                }
                                // The check uses the possibly renamed name. A shortcut's
                                // "Copycount" is skipped if a Copycount entry was already applied,
                                // and the reverse also holds.
                                if (!AppliedFeatures.Contains(feature.FeatureName))
                                {
                                    // Apply the copy count directly to its ParameterInit in the PT
                                    if (FeatureMapper.featureMap.TryGetValue(feature.FeatureName, out featureValue) && feature.FeatureName.Equals("Copycount", StringComparison.OrdinalIgnoreCase))
                                    {
                                        // First throws if the ticket has no ParameterInit named by
                                        // the mapped value.
                                        XElement PTFeatureNode = docInCfg.Root.Descendants(ns + "ParameterInit").Where(item => item.Attribute("name").Value == featureValue).First();
                                        if (featureValue.Equals("psk:JobCopiesAllDocuments"))
                                        {
                                            XElement PTValueNode = PTFeatureNode.Descendants(ns + "Value").First();
                                            PTValueNode.SetValue(feature.CurrentOption);
                                            // Saves the changes in the modified IncomingPT_Default file
                                            docInCfg.Save(PTINCFGFilePath);
                                            AppliedFeatures.Add(feature.FeatureName);

                                        }
                                    }
                                    else if (FeatureMapper.featureMap.TryGetValue(feature.FeatureName, out featureValue) && featureValue.Contains("ns0000:JobStorage"))
                                    {
                                        // Find the compressed job extension Print Ticket
                                        var parameterInitsJobextPT = docInCfg.Descendants(ns + "ParameterInit").Where(item => item.Attribute("name").Value == "ns0000:JobExtPT");

                                        XElement ftInCfg;
                                        if (parameterInitsJobextPT.Any())
                                        {
                                            ftInCfg = parameterInitsJobextPT.First();
                                            var ftJson = ftInCfg.Value;
                                            string decompressedJobExtPT = StringCompressor.DecompressString(ftJson);

                                            // Parse the XML data
                                            XElement ptModified = XElement.Parse(decompressedJobExtPT);

                                            // Add throws on a repeated name. The release mode
                                            // decides the group size.
                                            DictJobStorageDetails.Add(feature.FeatureName, feature.CurrentOption);
                                            jobStorage++;

                                            // The group is complete at 3 entries for Release at
                                            // Printer, 4 for Password Release and 5 for PIN
                                            // Release. For example, with PIN Release, the helper
                                            // runs on the fifth entry. The "Release Mode" indexer
                                            // is read only at counts 3 to 5, and it throws if that
                                            // entry has not arrived by then.
                                            if ((jobStorage.Equals(3) && DictJobStorageDetails["Release Mode"].Equals("Release at Printer")) || (jobStorage.Equals(5) && DictJobStorageDetails["Release Mode"].Equals("PIN Release")) || (jobStorage.Equals(4) && DictJobStorageDetails["Release Mode"].Equals("Password Release")))
                                            {
                                                ApplyJobStorageSettings(DictJobStorageDetails, ptModified, docInCfg, PTFolderIncomingCfg, QueueName);
                                            }
                                            AppliedFeatures.Add(feature.FeatureName);
                                            // The continue skips the watermark, analytics and
                                            // general mapping steps for job storage entries.
                                            continue;
                                        }
                                        else
                                        {
                                            // Used when no JobExtPT exists yet: the same default
                                            // sub-ticket as the N-up path becomes the base passed
                                            // to the job storage helper.
                                            XElement ptModified = XElement.Parse(@"<psf:PrintTicket xmlns:psf=""http://schemas.microsoft.com/windows/2003/08/printing/printschemaframework"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" version=""1"" xmlns:ns0000=""http://schemas.hp.com/ptpc/2006/1"" xmlns:psk=""http://schemas.microsoft.com/windows/2003/08/printing/printschemakeywords"" xmlns:bpe=""http://www.adobe.com/bpeschema"" xmlns:hp=""http://schemas.hp.com/ptpc/2006/2""><psf:Feature name=""psk:DocumentNUp""><psf:Option><psf:ScoredProperty name=""psk:PagesPerSheet""><psf:Value xsi:type=""xsd:integer"">1</psf:Value></psf:ScoredProperty></psf:Option><psf:Feature name=""psk:PresentationDirection""><psf:Option name=""psk:RightBottom"" /></psf:Feature><psf:Feature name=""ns0000:NUpBorders""><psf:Option name=""ns0000:Off"" /></psf:Feature></psf:Feature><psf:Feature name=""ns0000:DocumentManualMargin""><psf:Option name=""ns0000:OFF"" /></psf:Feature><psf:Feature name=""ns0000:DocumentEJAMode""><psf:Option name=""ns0000:EJAOff"" /></psf:Feature><psf:Feature name=""ns0000:DocumentCoverFront""><psf:Option name=""ns0000:NoCover"" /></psf:Feature><psf:Feature name=""ns0000:DocumentCoverBack""><psf:Option name=""ns0000:NoCover"" /></psf:Feature><psf:Feature name=""ns0000:DocumentTabPrinting""><psf:Option name=""ns0000:None"" /></psf:Feature><psf:Feature name=""ns0000:JobSeparatorPage""><psf:Option name=""ns0000:None"" /></psf:Feature></psf:PrintTicket>");

                                            DictJobStorageDetails.Add(feature.FeatureName, feature.CurrentOption);
                                            jobStorage++;

                                            // Same group rule as above, applied against the
                                            // default sub-ticket.
                                            if ((jobStorage.Equals(3) && DictJobStorageDetails["Release Mode"].Equals("Release at Printer")) || (jobStorage.Equals(5) && DictJobStorageDetails["Release Mode"].Equals("PIN Release")) || (jobStorage.Equals(4) && DictJobStorageDetails["Release Mode"].Equals("Password Release")))
                                            {
                                                ApplyJobStorageSettings(DictJobStorageDetails, ptModified, docInCfg, PTFolderIncomingCfg, QueueName);
                                            }
                                            AppliedFeatures.Add(feature.FeatureName);
                                            continue;
                                        }
                                    }
                                    else if (feature.FeatureName.StartsWith(InstallerConstants.JobCmdsRem))
                                    {
                                        // Only collected here; ApplyJobCommandsRemovalSettings
                                        // applies all entries together after the loop.
                                        DictJobCmdsRemoval[feature.FeatureName] = feature.CurrentOption;
                                        AppliedFeatures.Add(feature.FeatureName);
                                        continue;
                                    }
                                    else if (feature.FeatureName.Contains(@"Scale or Resize"))
                                    {
                                        // Add throws on a repeated name, since each Scale or
                                        // Resize name is stored once.
                                        DictScaleOrResizeDetails.Add(feature.FeatureName, feature.CurrentOption);
                                        scaleOrresize++;

                                        // "Scale Manually" is complete at 2 entries. "Print
                                        // document on" is complete at 3 when "Scale or
                                        // Resize_Scale to fit" is On and at 4 when it is Off. The
                                        // mode must be among the first entries, or the indexers
                                        // throw.
                                        if (((scaleOrresize.Equals(2) && DictScaleOrResizeDetails["Scale or Resize"].Equals("Scale Manually") || (scaleOrresize.Equals(3) && DictScaleOrResizeDetails["Scale or Resize"].Equals("Print document on") && DictScaleOrResizeDetails[@"Scale or Resize_Scale to fit"].Equals("On") || (scaleOrresize.Equals(4) && DictScaleOrResizeDetails["Scale or Resize"].Equals("Print document on") && DictScaleOrResizeDetails[@"Scale or Resize_Scale to fit"].Equals("Off"))))))
                                        {
                                            ApplyScaleOrResizeSettings(DictScaleOrResizeDetails, docInCfg, PTFolderIncomingCfg, QueueName);
                                        }
                                        AppliedFeatures.Add(feature.FeatureName);
                                        continue;
                                    }
                                    else if (feature.FeatureName.Contains(@"Special Pages"))
                                    {
                                        // Find the compressed job extension Print Ticket
                                        var SpecialPagesJob = docInCfg.Descendants(ns + "ParameterInit").Where(item => item.Attribute("name").Value == "ns0000:JobExtPT");

                                        XElement SpecialPageInCfg;
                                        if (SpecialPagesJob.Any())
                                        {
                                            SpecialPageInCfg = SpecialPagesJob.First();
                                            var ftJson = SpecialPageInCfg.Value;
                                            string decompressedJobExtPT = StringCompressor.DecompressString(ftJson);

                                            // Parse the XML data
                                            XElement ptModified = XElement.Parse(decompressedJobExtPT);

                                            // Values are appended by position. The first value
                                            // decides the group size.
                                            SpecialPagesvalues.Add(feature.CurrentOption);
                                            inCounter++;

                                            // The group is complete at 5 entries when the first
                                            // value is "Insert Blank Pages" and at 4 otherwise.
                                            // The sub-ticket decoded on that final arrival is
                                            // handed to the helper.
                                            if ((inCounter.Equals(4) && !SpecialPagesvalues[0].Equals(@"Insert Blank Pages")) || (inCounter.Equals(5) && SpecialPagesvalues[0].Equals(@"Insert Blank Pages")))
                                            {
                                                // Remove detaches every JobExtPT ParameterInit that
                                                // the query currently matches from docInCfg.
                                                SpecialPagesJob.Remove();
                                                ApplySpecialPagesSettings(SpecialPagesvalues, ptModified, docInCfg, PTFolderIncomingCfg, QueueName);
                                            }
                                            AppliedFeatures.Add(feature.FeatureName);
                                            continue;
                                        }
                                        else
                                        {
                                            // Used when no JobExtPT exists: the default sub-ticket
                                            // is the base passed to ApplySpecialPagesSettings.
                                            SpecialPageInCfg = XElement.Parse(@"<psf:PrintTicket xmlns:psf=""http://schemas.microsoft.com/windows/2003/08/printing/printschemaframework"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" version=""1"" xmlns:ns0000=""http://schemas.hp.com/ptpc/2006/1"" xmlns:psk=""http://schemas.microsoft.com/windows/2003/08/printing/printschemakeywords"" xmlns:bpe=""http://www.adobe.com/bpeschema"" xmlns:hp=""http://schemas.hp.com/ptpc/2006/2""><psf:Feature name=""psk:DocumentNUp""><psf:Option><psf:ScoredProperty name=""psk:PagesPerSheet""><psf:Value xsi:type=""xsd:integer"">1</psf:Value></psf:ScoredProperty></psf:Option><psf:Feature name=""psk:PresentationDirection""><psf:Option name=""psk:RightBottom"" /></psf:Feature><psf:Feature name=""ns0000:NUpBorders""><psf:Option name=""ns0000:Off"" /></psf:Feature></psf:Feature><psf:Feature name=""ns0000:DocumentManualMargin""><psf:Option name=""ns0000:OFF"" /></psf:Feature><psf:Feature name=""ns0000:DocumentEJAMode""><psf:Option name=""ns0000:EJAOff"" /></psf:Feature><psf:Feature name=""ns0000:DocumentCoverFront""><psf:Option name=""ns0000:NoCover"" /></psf:Feature><psf:Feature name=""ns0000:DocumentCoverBack""><psf:Option name=""ns0000:NoCover"" /></psf:Feature><psf:Feature name=""ns0000:DocumentTabPrinting""><psf:Option name=""ns0000:None"" /></psf:Feature><psf:Feature name=""ns0000:JobSeparatorPage""><psf:Option name=""ns0000:None"" /></psf:Feature></psf:PrintTicket>");

                                            SpecialPagesvalues.Add(feature.CurrentOption);
                                            inCounter++;

                                            // Same group sizes as above, 5 entries when the first
                                            // value is "Insert Blank Pages" and 4 otherwise.
                                            if ((inCounter.Equals(4) && !SpecialPagesvalues[0].Equals(@"Insert Blank Pages")) || (inCounter.Equals(5) && SpecialPagesvalues[0].Equals(@"Insert Blank Pages")))
                                            {
                                                SpecialPagesJob.Remove();
                                                ApplySpecialPagesSettings(SpecialPagesvalues, SpecialPageInCfg, docInCfg, PTFolderIncomingCfg, QueueName);
                                            }
                                            AppliedFeatures.Add(feature.FeatureName);
                                            continue;
                                        }
                                    }
                                    // Application of Device Margin Feature
                                    else if (feature.FeatureName.Contains("Device Margin"))
                                    {
                                        // The percentages map to property values: "0" gives
                                        // Margin0, "50" gives MarginEdgeToEdge and "100" gives
                                        // Margin100. "Driver Default" and any other option give
                                        // None.
                                        string marginValue = "None";
                                        if (feature.CurrentOption.Equals("Driver Default"))
                                        {
                                            marginValue = "None";
                                        }
                                        else if (feature.CurrentOption.Equals("0"))
                                        {
                                            marginValue = "Margin0";
                                        }
                                        else if (feature.CurrentOption.Equals("50"))
                                        {
                                            marginValue = "MarginEdgeToEdge";
                                        }
                                        else if (feature.CurrentOption.Equals("100"))
                                        {
                                            marginValue = "Margin100";
                                        }
                                        // The property name is passed exactly as written here. The
                                        // entry is not added to AppliedFeatures and has no
                                        // continue, so it still reaches the checks below.
                                        var setDeviceMargin = CreateSetPropertyCommand(QueueName, "JobDeviceMarigin", marginValue);

                                        // The result of the command is not acted on either way.
                                        if (objPowershell.VExecute(setDeviceMargin, false, out _))
                                        {
                                            // Nothing to do. Successfully Executed/Applied Device Margin Settings
                                        }
                                    }
                                    // Application of Custom Paper Size Feature
                                    else if (feature.FeatureName.Contains("Custom Paper Size"))
                                    {
                                        string maxX = string.Empty;
                                        string maxY = string.Empty;
                                        string minX = string.Empty;
                                        string minY = string.Empty;
                                        string maxConfiguredValue = string.Empty;
                                        string minConfiguredValue = string.Empty;
                                        // "Driver Default" sends None for both the maximum and
                                        // minimum sizes. Any other option rebuilds both sizes from
                                        // the size entries anywhere in the list.
                                        if (feature.CurrentOption.Equals("Driver Default"))
                                        {
                                            maxConfiguredValue = "None";
                                            minConfiguredValue = "None";
                                        }
                                        else
                                        {
                                            // Names are matched with Contains, so prefixed names
                                            // also match. When several entries match, the last one
                                            // wins, and an entry that is not numeric leaves its
                                            // part empty.
                                            foreach (Feature featureSize in printingFeatures)
                                            {
                                                if (featureSize.FeatureName.Contains("Maximum Sheet size(Width)") && float.TryParse(featureSize.CurrentOption, out float maxWidth))
                                                {
                                                    // Math.Round to two places turns 8.456 into 8.46.
                                                    // Both float.TryParse and ToString use the current
                                                    // culture's decimal separator.
                                                    float roundedWidth = (float)Math.Round(maxWidth, 2);            //for rounding to two digits
                                                    maxX = roundedWidth.ToString();
                                                }
                                                if (featureSize.FeatureName.Contains("Maximum Sheet size(Length)") && float.TryParse(featureSize.CurrentOption, out float maxLength))              //extract the current option value into a float value, if the Option Value is numeric
                                                {
                                                    float roundedLength = (float)Math.Round(maxLength, 2);            //for rounding to two digits
                                                    maxY = roundedLength.ToString();
                                                }
                                                if (featureSize.FeatureName.Contains("Minimum Sheet size(Width)") && float.TryParse(featureSize.CurrentOption, out float minWidth))              //extract the current option value into a float value, if the Option Value is numeric
                                                {
                                                    float roundedWidth = (float)Math.Round(minWidth, 2);            //for rounding to two digits
                                                    minX = roundedWidth.ToString();
                                                }
                                                if (featureSize.FeatureName.Contains("Minimum Sheet size(Length)") && float.TryParse(featureSize.CurrentOption, out float minLength))              //extract the current option value into a float value, if the Option Value is numeric
                                                {
                                                    float roundedLength = (float)Math.Round(minLength, 2);            //for rounding to two digits
                                                    minY = roundedLength.ToString();
                                                }
                                            }
                                            // send the extracted values to create the set-printconfiguration command as required for the Broker based details
                                            maxConfiguredValue = "custom_max_" + maxX + "x" + maxY + "in";
                                            minConfiguredValue = "custom_min_" + minX + "x" + minY + "in";   //Ex: "custom_min_8x10in"
                                        }
                                        // The two commands run one after the other, and neither
                                        // result is checked.
                                        var setMaximumSheetSize = CreateSetPropertyCommand(QueueName, "Custom_MaximumSheetSize", maxConfiguredValue);
                                        objPowershell.VExecute(setMaximumSheetSize, false, out _);
                                        var setMinimumSheetSize = CreateSetPropertyCommand(QueueName, "Custom_MinimumSheetSize", minConfiguredValue);
                                        objPowershell.VExecute(setMinimumSheetSize, false, out _);
                                    }
                                    // Watermark settings are taken from the Print Capabilities and applied once
                                    if (FeatureMapper.featureMap.TryGetValue(feature.FeatureName, out featureValue) && feature.FeatureName.Equals("watermarks", StringComparison.OrdinalIgnoreCase) && isWaterMarkSet.Equals(false))
                                    {
                                        // Find the element by its name attribute
                                        var watermarkFeature = docPCInCfg.Root.Descendants(ns + "Feature").Where(item => item.Attribute("name").Value == featureValue);

                                        if (watermarkFeature.Any())
                                        {
                                            XElement watermarkFtInCfg = watermarkFeature.First();

                                            if (featureValue.Equals("psk:PageWatermark"))
                                            {

                                                // First throws if the ticket has no PageWatermark
                                                // feature or option to replace.
                                                XElement PTFeatureNode = docInCfg.Root.Descendants(ns + "Feature").Where(item => item.Attribute("name").Value == "psk:PageWatermark").First();
                                                XElement PTOptionNode = PTFeatureNode.Descendants(ns + "Option").First();

                                                List<XElement> novalues = new List<XElement>();
                                                // Set flag to true to loop overall watermark options just once
                                                isWaterMarkSet = true;
                                                // Both helpers work on the capabilities watermark
                                                // node. They fill novalues and NewTextvalue with the
                                                // ParameterInit elements that are added to the
                                                // ticket below.
                                                presetWatermark(watermarkFtInCfg, printingFeatures, novalues, QueueName);
                                                List<XElement> NewTextvalue = new List<XElement>();
                                                HandleWaterMarkConfig(watermarkFtInCfg, printingFeatures, NewTextvalue, QueueName);

                                                // Inserting before the old node and then removing it
                                                // keeps the watermark at the same position in the
                                                // ticket. Because the source node has a parent, LINQ
                                                // to XML adds a copy of it.
                                                PTFeatureNode.AddBeforeSelf(watermarkFtInCfg);
                                                PTFeatureNode.Remove();

                                                var lastChild = docInCfg.Root.Descendants(ns + "ParameterInit");
                                                if (lastChild.Any())
                                                {
                                                    XElement pcLastChild = lastChild.Last();
                                                    // Each existing ParameterInit with the same name is
                                                    // removed first to avoid duplicates. Every node is
                                                    // added directly after the same anchor, so a list of
                                                    // A then B ends up as anchor, B, A.
                                                    foreach (XElement node in novalues)
                                                    {
                                                        var lastchilditems = from item in docInCfg.Root.Descendants(ns + "ParameterInit") where item.Attribute("name").Value == node.FirstAttribute.Value select item;
                                                        //removing the elements from the document element to avoid duplicates
                                                        lastchilditems.Remove();
                                                        pcLastChild.AddAfterSelf(node);
                                                    }
                                                }
                                                if (NewTextvalue.Any())
                                                {
                                                    XElement pcLastChild = docInCfg.Root.Descendants(ns + "ParameterInit").Last();
                                                    foreach (XElement node in NewTextvalue)
                                                    {
                                                        // Every existing PageWatermarkTextText ParameterInit
                                                        // is cleared before each new text node is added
                                                        // after the anchor.
                                                        var lastchilditems = from item in docInCfg.Root.Descendants(ns + "ParameterInit") where item.Attribute("name").Value == "psk:PageWatermarkTextText" select item;
                                                        lastchilditems.Remove();
                                                        pcLastChild.AddAfterSelf(node);
                                                    }
                                                }
                                            }
                                            // Saves the changes in the modified IncomingPT_Default file
                                            docInCfg.Save(PTINCFGFilePath);
                                            AppliedFeatures.Add(feature.FeatureName);
                                        }
                                    }

                                    // Only the exact option "Decline For All" calls
                                    // UpdateAnalytics; any other consent option does nothing here.
                                    if (feature.FeatureName.Contains("Consent for Analytics") && feature.CurrentOption.Equals("Decline For All"))
                                    {
                                        UpdateAnalytics(QueueName);
                                    }

                                    // General path: both the feature name and the option must map.
                                    // The ticket is then edited to use the capabilities'
                                    // definition of that option.
                                    if (FeatureMapper.featureMap.TryGetValue(feature.FeatureName, out featureValue) && FeatureMapper.optionMap.TryGetValue(feature.CurrentOption, out optionValue))
                                    {
                                        logger.Info("CFG Feature: " + feature.FeatureName + " Print Ticket Feature: " + featureValue);
                                        logger.Info("CFG Option: " + feature.CurrentOption + " Print Ticket Feature: " + optionValue);
                                        // Find the element by its name attribute
                                        var featureInCfg = docPCInCfg.Root.Descendants(ns + "Feature").Where(item => item.Attribute("name").Value == featureValue);

                                        if (featureInCfg.Any())
                                        {
                                            // Find the element by its value attribute
                                            XElement ftInCfg = featureInCfg.First();

                                            IEnumerable<XElement> optionInCfg = null;
                                            // For DocumentNUp the option is carried in a scored
                                            // value rather than in the option name, so any option
                                            // found qualifies. Other features need an option whose
                                            // name equals the mapped value.
                                            if (featureValue.Equals("psk:DocumentNUp"))
                                            {
                                                optionInCfg = ftInCfg.Descendants(ns + "Option");
                                            }
                                            else
                                            {
                                                optionInCfg = ftInCfg.Descendants(ns + "Option").Where(item => item.Attribute("name").Value == optionValue);
                                            }
                                            XElement optionInCfgNode = null;

                                            if (optionInCfg.Count() != 0)
                                            {
                                                logger.Info("Option node found in Print Capabilities.");
                                                optionInCfgNode = optionInCfg.First();
                                            }

                                            if (optionInCfgNode != null)
                                            {
                                                // Presentation direction is placed inside the NUp feature of the Print Ticket
                                                if (featureValue.Equals("psk:PresentationDirection"))
                                                {
                                                    XElement nUpFeatureNode = docInCfg.Root.Descendants(ns + "Feature").Where(item => item.Attribute("name").Value == "psk:DocumentNUp").First();
                                                    var otherOptions = featureInCfg.Descendants(ns + "Option").Where(item => item.Attribute("name").Value != optionValue);
                                                    otherOptions.Remove();
                                                    var properties = featureInCfg.Descendants(ns + "Property");
                                                    properties.Remove();
                                                    nUpFeatureNode.Add(featureInCfg);
                                                    docInCfg.Save(PTINCFGFilePath);
                                                    AppliedFeatures.Add(feature.FeatureName);
                                                    continue;
                                                }

                                                // Resolution requires the print quality mode to be added under ParameterInit
                                                if (featureValue.Equals("ns0000:JobUserResolution"))
                                                {
                                                    // Each Resolution arrival appends a
                                                    // JobPrintQualityMode ParameterInit set to 0. The
                                                    // option is then set through the general code below,
                                                    // since no continue follows.
                                                    var lastpcChild = docInCfg.Root.Descendants(ns + "ParameterInit").Last();

                                                    XElement newParameterInitpc = new XElement(ns + "ParameterInit", new XAttribute("name", "ns0000:JobPrintQualityMode"));
                                                    newParameterInitpc.Add(new XElement(ns + "Value", new XAttribute(xsi + "type", "xsd:integer")));
                                                    newParameterInitpc.Element(ns + "Value").SetValue(0);
                                                    lastpcChild.AddAfterSelf(newParameterInitpc);
                                                    docInCfg.Save(PTINCFGFilePath);
                                                }

                                                // NUpBorders is pruned to the chosen option and to
                                                // its BorderWidth scored property. It is placed
                                                // after the ticket's PresentationDirection feature,
                                                // and a DocumentNUpPageBorderWidth of 0 is added
                                                // after the last ParameterInit.
                                                if (featureValue.Equals("ns0000:NUpBorders"))
                                                {
                                                    XElement presentationDirection = docInCfg.Root.Descendants(ns + "Feature").Where(item => item.Attribute("name").Value == "psk:PresentationDirection").First();
                                                    var option = featureInCfg.Descendants(ns + "Option").Where(item => item.Attribute("name").Value != optionValue);
                                                    option.Remove();
                                                    var properties = featureInCfg.Descendants(ns + "Property");
                                                    properties.Remove();
                                                    var otherScoredProperties = featureInCfg.Descendants(ns + "ScoredProperty").Where(item => item.Attribute("name").Value != "ns0000:BorderWidth");
                                                    otherScoredProperties.Remove();
                                                    presentationDirection.AddAfterSelf(featureInCfg);
                                                    docInCfg.Save(PTINCFGFilePath);

                                                    var bwLastChild = docInCfg.Root.Descendants(ns + "ParameterInit").Last();
                                                    // Add a new ParameterInit element for the border width
                                                    XElement newParameterInit = new XElement(ns + "ParameterInit", new XAttribute("name", "ns0000:DocumentNUpPageBorderWidth"));
                                                    newParameterInit.Add(new XElement(ns + "Value", new XAttribute(xsi + "type", "xsd:integer")));
                                                    newParameterInit.Element(ns + "Value").SetValue(0);
                                                    bwLastChild.AddAfterSelf(newParameterInit);
                                                    docInCfg.Save(PTINCFGFilePath);

                                                    AppliedFeatures.Add(feature.FeatureName);
                                                    continue;
                                                }

                                                // Scored properties are copied for all features
                                                // except DocumentNUp, whose option keeps its own
                                                // PagesPerSheet value.
                                                IEnumerable<XElement> scoredPropertiesInCfg = null;
                                                if (!featureValue.Equals("psk:DocumentNUp"))
                                                {
                                                    scoredPropertiesInCfg = optionInCfgNode.Descendants(ns + "ScoredProperty");
                                                }
                                                // First throws if the ticket lacks the mapped
                                                // feature, even when the capabilities offer it.
                                                XElement OptionNodePTfeature = docInCfg.Root.Descendants(ns + "Feature").Where(item => item.Attribute("name").Value == featureValue).First();
                                                XElement OptionNodePTfeatureInCfg = OptionNodePTfeature.Descendants(ns + "Option").First();

                                                if (!featureValue.Equals("psk:DocumentNUp"))
                                                {
                                                    OptionNodePTfeatureInCfg.Attribute("name").SetValue(optionValue);
                                                }
                                                else
                                                {
                                                    var scorednpProperty = OptionNodePTfeatureInCfg.Descendants(ns + "ScoredProperty").First();
                                                    var scorednpPropertyValue = scorednpProperty.Descendants(ns + "Value").First();
                                                    // For DocumentNUp the mapped option is written into
                                                    // the first scored value, for example "4", and the
                                                    // option name is left unchanged.
                                                    scorednpPropertyValue.SetValue(optionValue);
                                                }

                                                // The flag is set only when the Fold option was
                                                // found in the capabilities and applied here.
                                                if (feature.FeatureName.Equals("Fold") && !feature.CurrentOption.Equals("FoldOff"))
                                                {
                                                    maxSheetPerSet = true;
                                                }
                                                // The ticket option's children are replaced by the
                                                // capabilities' scored properties. Because these
                                                // have a parent, LINQ to XML adds copies of them.
                                                if (scoredPropertiesInCfg != null && scoredPropertiesInCfg.Count() != 0)
                                                {
                                                    OptionNodePTfeatureInCfg.RemoveNodes();
                                                    OptionNodePTfeatureInCfg.Add(scoredPropertiesInCfg);
                                                    logger.Info("Scored Property nodes replaced.");
                                                }
                                            }
                                            else
                                            {
                                                logger.Warn("Option node not found in Print Capabilities.");
                                            }
                                            // Saves the changes in the modified IncomingPT_Default file
                                            docInCfg.Save(PTINCFGFilePath);
                                            AppliedFeatures.Add(feature.FeatureName);
                                            logger.Info("Successfully applied preconfigured " + feature.FeatureName + " Printing settings.");
                                        }
                                        else
                                        {
                                            logger.Warn("Unsupported Feature - " + feature.FeatureName);
                                        }
                                    }
                                    // This will be executed only after the Fold feature has been applied successfully
                                    if ((feature.FeatureName.Equals("Fold_Max Sheets Per Set")) && (maxSheetPerSet.Equals(true)) && FeatureMapper.featureMap.TryGetValue(feature.FeatureName, out featureValue))
                                    {
                                        try
                                        {
                                            var lastParameterInit = docInCfg.Root.Descendants(ns + "ParameterInit").Last();

                                            //Creating New Child Node in the Print Ticket
                                            XElement maxSheetsParameterInit = new XElement(ns + "ParameterInit", new XAttribute("name", featureValue));
                                            maxSheetsParameterInit.Add(new XElement(ns + "Value", new XAttribute(xsi + "type", "xsd:integer")));
                                            // Convert.ToInt32 throws on a non-numeric option. The
                                            // local catch logs it and the loop goes on to the next
                                            // feature.
                                            maxSheetsParameterInit.Element(ns + "Value").SetValue(Convert.ToInt32(feature.CurrentOption));
                                            lastParameterInit.AddAfterSelf(maxSheetsParameterInit);
                                            // Saves the changes in the modified IncomingPT_Default file
                                            docInCfg.Save(PTINCFGFilePath);
                                            AppliedFeatures.Add(feature.FeatureName);
                                            // The flag is reset so that a second sheet limit entry
                                            // needs another Fold first.
                                            maxSheetPerSet = false;
                                            logger.Info("Max sheets per set option applied successfully");
                                        }
                                        catch (Exception ex)
                                        {
                                            logger.Error(ex.Message);
                                        }
                                    }
                                }
                            }

                        }

                        // Removal entries are applied once, after every feature has been seen.
                        if (DictJobCmdsRemoval.Count != 0)
                        {
                            ApplyJobCommandsRemovalSettings(DictJobCmdsRemoval, docInCfg, PTFolderIncomingCfg, QueueName);
                        }

                        // Called regardless of whether LockedFeatures has any entries.
                        ApplyLockOnJobextPTFeatures(LockedFeatures, PTFolderIncomingCfg, QueueName);

                        //If the Presets are present in featuremap file then only invoke ApplyDefault presets.
                        if (FeatureMapper.Presets.Any())
                        {
                            //Check for the presets mentioned in FeatureMapper & Invoke the same.
                            ApplyDefaultPresets(QueueName);
                        }

                        // Function call to apply Printing Settings
                        if (PrintTicketHelperObj.ApplyPTOnQueue(QueueName))
                        {
                            logger.Info("Successfully applied preconfigured Printing settings.");
                            Console.WriteLine("Successfully applied preconfigured Printing settings.");
                        }
                    }
                    catch (Exception Ex)
                    {
                        // Any exception, such as First or Last on a missing node, a repeated
                        // dictionary key or a failed load, ends processing of the remaining
                        // features. Saves made before the exception stay in the file, but the
                        // ticket is not applied to the queue.
                        Console.WriteLine("Error: " + Ex.Message);
                        logger.Error(Ex.Message);
                    }
                }
            }
        }
    }
}
