/*
 * Writes watermark and pre-configuration settings onto a print queue by running PowerShell
 * property commands. HandleWaterMarkConfig reads the queue's CustomWatermarks XML and turns the
 * watermark-related printing features into child elements. It then merges them into that XML: it
 * edits a default entry, replaces a matching custom entry, or appends a new one, and writes the
 * whole document back. ApplyPreConfigSettings sorts the configured features into physical,
 * printing and locked lists. It may wait for non-local ports and reset the DCU properties when an
 * update is requested, then applies physical settings, printing settings and locks, in that order.
 * Both methods run their commands through objPowershell.VExecute, which reports success as a bool
 * and returns output objects.
 */
using IXVEVO.Driver.Tools.PowershellCmdProcessor;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Management.Automation;
using System.Xml.Linq;
using IXVEVO.Driver.Tools.PrinterSettings;
using System.Configuration;
using System.Diagnostics;

namespace IXVEVO.Driver.Tools.PrintManagementLib
{
    /// <summary>
    /// This class implements the IPowerShellCommandGenerator interface to return a Powershell command set.
    /// </summary>
    public partial class PowerShellCommandGenerator : IPowerShellCommandGenerator
    {
        /// <summary>
        /// Reads the queue's CustomWatermarks XML, adds or updates one watermark from the printing
        /// features, writes the XML back and returns it. Returns null when the property is empty or
        /// unreadable, when the Watermarks feature is "[none]" or missing, or when the write fails.
        /// </summary>
        private XDocument HandleWaterMarkConfig(XElement PCFeatureNode, List<Feature> printingFeatures, List<XElement> ParamInitNodes, string QueueName)
        {
            Collection<PSObject> cmdOutput;
            // get unified xml
            string waterMarkNode = "";
            // The property is requested by name. If the command fails, waterMarkNode stays empty,
            // the first pass parses nothing, and the method returns null, though the feature loop
            // still runs in between.
            string waterMarkCommand = CreateGetPropertyCommand(QueueName, "CustomWatermarks");

            if (objPowershell.VExecute(waterMarkCommand, false, out cmdOutput))
            {
                // Every returned object is scanned and each "Value" property overwrites the one
                // before. With several objects, the XML from the last one is what gets used.
                foreach (var psObject in cmdOutput)
                {
                    foreach (var item in psObject.Properties)
                    {
                        if (String.Compare(item.Name, "Value") == 0)
                        {
                            waterMarkNode = item.Value.ToString();
                        }
                    }
                }
            }

            // Define the namespaces
            XNamespace psfNamespace = "http://schemas.microsoft.com/windows/2003/08/printing/printschemaframework";
            XNamespace xsiNamespace = "http://www.w3.org/2001/XMLSchema-instance";
            XNamespace pskNamespace = "http://schemas.microsoft.com/windows/2003/08/printing/printschemakeywords";
            XNamespace ns0000Namespace = "http://schemas.hp.com/ptpc/2006/1";

            string wmTextContent = "";

            int existingWM = 0;

            List<XElement> additionalElementList = new List<XElement>();

            Func<string, string, bool> createConditionalXElement = (elementname, option) =>
            {
                var s = new XElement(psfNamespace + "ParameterInit", new XAttribute("name", elementname));
                s.Add(new XElement(psfNamespace + "Value", new XAttribute(xsiNamespace + "type", "xsd:string")));
                s.Element(psfNamespace + "Value").SetValue(option);
                return true;            
            };
            
            Func<string, int, bool> createConditionalXElement_Integer = (elementname, option) =>
            {
                var s = new XElement(psfNamespace + "ParameterInit", new XAttribute("name", elementname));
                s.Add(new XElement(psfNamespace + "Value", new XAttribute(xsiNamespace + "type", "xsd:integer")));
                s.Element(psfNamespace + "Value").SetValue(option);
                return true;
            };

            // List.Contains matches these three names exactly and case-sensitively, so "Draft"
            // counts but "draft" does not. A watermark with one of these names is edited in place
            // through its name attribute instead of being added as a new entry.
            List<string> defaultWMs = new List<string>() { "Confidential", "Draft", "SAMPLE" };
            // Set when a custom, non-default watermark text already appears as a displayname in
            // the queue's XML, compared case-insensitively.
            bool isExists = false;

            // This first pass looks only at the "Watermarks" feature. For example, option
            // "Internal" with an existing displayname="INTERNAL" sets isExists and stops the loop,
            // so later the method replaces that entry instead of appending another.
            foreach (Feature f in printingFeatures)
            {
                if (!string.IsNullOrEmpty(waterMarkNode) && f.FeatureName == "Watermarks" && !defaultWMs.Contains(f.CurrentOption))
                {
                    // The XML is parsed here only for the lookup. The document that is edited and
                    // written back is parsed again after the feature loop.
                    XDocument xdoc = XDocument.Parse(waterMarkNode);
                    wmTextContent = f.CurrentOption;

                    // Searching for the <PageWatermark> element with matching displayname
                    bool matchFound = xdoc.Root.Descendants(pskNamespace + "PageWatermark")
                        .Any(x => string.Equals((string)x.Attribute("displayname"), wmTextContent, StringComparison.OrdinalIgnoreCase));

                    if (matchFound)
                    {
                        isExists = true;
                        Console.WriteLine("Watermark with similar name already exist.");
                        break;
                    }
                }
            }
            
            // This second pass turns each watermark feature into a child element in
            // additionalElementList and sets existingWM. It is 0 for "[none]", 1 for a text
            // watermark and 2 once an image path is seen. Features are handled in list order, so
            // the last of these cases to be met decides the final value.
            foreach (Feature f in printingFeatures)
            {
                switch (f.FeatureName)
                {
                    case "Watermarks":
                        if (f.CurrentOption.Equals("[none]"))
                        {
                            existingWM = 0;
                            // Inside the switch, continue moves on to the next feature, so no
                            // element is added for "[none]".
                            continue;
                        }
                        existingWM = 1;
                        // wmTextContent becomes the displayname of a new or replacing entry and
                        // the key used to find a default entry by its name.
                        wmTextContent = f.CurrentOption;

                        // Default watermarks get no PageWatermarkName element. Their settings are
                        // merged into the existing entry of the same name further down.
                        if (defaultWMs.Contains(f.CurrentOption))
                        {
                            continue;
                        }
                        createConditionalXElement("ns0000:PageWatermarkName", GeneratedWMName); // New WM name Tag
                        additionalElementList.Add(new XElement(ns0000Namespace + "PageWatermarkName", GeneratedWMName));
                        break;
                    case "Watermarks_WMFont":
                        createConditionalXElement("ns0000:PageWatermarkTextFont", f.CurrentOption);
                        additionalElementList.Add(new XElement(ns0000Namespace + "PageWatermarkTextFont", f.CurrentOption));
                        break;
                    case "Watermarks_WMShadeLevel":
                        createConditionalXElement("ns0000:PageWatermarkTextShade", f.CurrentOption);
                        additionalElementList.Add(new XElement(ns0000Namespace + "PageWatermarkTextShade", f.CurrentOption));
                        break;
                    case "Watermarks_WMColor":
                        // Each color name maps to a fixed ARGB hex string. Any name not listed
                        // gets the same value as "Black".
                        switch (f.CurrentOption)
                        {
                            case "Black":
                                createConditionalXElement("psk:PageWatermarkTextColor", "#FF808080");
                                additionalElementList.Add(new XElement(pskNamespace + "PageWatermarkTextColor", "#FF808080"));
                                break;
                            case "Red":
                                createConditionalXElement("psk:PageWatermarkTextColor", "#FFFF0000");
                                additionalElementList.Add(new XElement(pskNamespace + "PageWatermarkTextColor", "#FFFF0000"));
                                break;
                            case "Yellow":
                                createConditionalXElement("psk:PageWatermarkTextColor", "#FFFFFF00");
                                additionalElementList.Add(new XElement(pskNamespace + "PageWatermarkTextColor", "#FFFFFF00"));
                                break;
                            case "Green":
                                createConditionalXElement("psk:PageWatermarkTextColor", "FF00FF00");
                                additionalElementList.Add(new XElement(pskNamespace + "PageWatermarkTextColor", "#FF00FF00"));
                                break;
                            case "Cyan":
                                createConditionalXElement("psk:PageWatermarkTextColor", "#FF00FFFF");
                                additionalElementList.Add(new XElement(pskNamespace + "PageWatermarkTextColor", "#FF00FFFF"));
                                break;
                            case "Blue":
                                createConditionalXElement("psk:PageWatermarkTextColor", "#FF0000FF");
                                additionalElementList.Add(new XElement(pskNamespace + "PageWatermarkTextColor", "#FF0000FF"));
                                break;
                            case "Magenta":
                                createConditionalXElement("psk:PageWatermarkTextColor", "#FFFF00FF");
                                additionalElementList.Add(new XElement(pskNamespace + "PageWatermarkTextColor", "#FFFF00FF"));
                                break;
                            default:
                                createConditionalXElement("psk:PageWatermarkTextColor", "#FF808080");
                                additionalElementList.Add(new XElement(pskNamespace + "PageWatermarkTextColor", "#FF808080"));
                                break;
                        }
                        break;
                    case "Watermarks_Font Bold":
                        // Only the exact string "True" gives 1; "true" or any other text gives 0.
                        // Italic and outline below follow the same rule.
                        int boldValue = f.CurrentOption.Equals("True") ? 1 : 0;
                        createConditionalXElement("ns0000:PageWatermarkTextBold", f.CurrentOption);
                        additionalElementList.Add(new XElement(ns0000Namespace + "PageWatermarkTextBold", boldValue));
                        break;
                    case "Watermarks_Font Italic":
                        int italicValue = f.CurrentOption.Equals("True") ? 1 : 0;
                        createConditionalXElement("ns0000:PageWatermarkTextItalic", f.CurrentOption);
                        additionalElementList.Add(new XElement(ns0000Namespace + "PageWatermarkTextItalic", italicValue));
                        break;
                    case "Watermarks_Font Outline":
                        int outlineValue = f.CurrentOption.Equals("True") ? 1 : 0;
                        createConditionalXElement("ns0000:PageWatermarkTextOutline", f.CurrentOption);
                        additionalElementList.Add(new XElement(ns0000Namespace + "PageWatermarkTextOutline", outlineValue));
                        break;
                    case "Watermarks_Transparency":
                    case "Watermarks_transparency":
                        // int.Parse throws FormatException for a non-integer option, and the
                        // exception leaves this method. The stored element keeps the original
                        // string.
                        createConditionalXElement_Integer("psk:PageWatermarkTransparency", int.Parse(f.CurrentOption));
                        additionalElementList.Add(new XElement(pskNamespace + "PageWatermarkTransparency", f.CurrentOption));
                        break;
                    case "Watermarks_WMPosition":
                    case "Watermarks_Positioning":
                        // The dictionary is rebuilt for each matching feature. An option that is
                        // not a key makes the indexer throw KeyNotFoundException. "None" gives the
                        // same value as "Center".
                        var positionOptions = new Dictionary<string, string> 
                            { 
                                { "Top Left", "TopLeft"}, 
                                { "Top", "Top"}, 
                                { "Top Right", "TopRight"}, 
                                { "Center", "Center"}, 
                                { "None", "Center"}, 
                                { "Left Edge", "Left"}, 
                                { "Right Edge", "Right"}, 
                                { "Bottom Left", "BottomLeft"}, 
                                { "Bottom", "Bottom"}, 
                                { "Bottom Right", "BottomRight"}
                            };
                        createConditionalXElement("ns0000:Placement", f.CurrentOption);
                        // The value is written as an expanded name, "{namespace}Local". For
                        // example, "Top Left" becomes the ns0000 namespace in braces followed by
                        // "TopLeft".
                        additionalElementList.Add(new XElement(ns0000Namespace + "Placement", "{" + ns0000Namespace + "}" + positionOptions[f.CurrentOption]));
                        break;
                    case "Watermarks_Scale":
                        // The single scale option is written to both width and height, so "50"
                        // yields two elements that each hold 50.
                        createConditionalXElement_Integer("ns0000:PageWatermarkImageScaleWidth", int.Parse(f.CurrentOption));
                        additionalElementList.Add(new XElement(ns0000Namespace + "PageWatermarkImageScaleWidth", f.CurrentOption));
                        createConditionalXElement_Integer("ns0000:PageWatermarkImageScaleHeight", int.Parse(f.CurrentOption));
                        additionalElementList.Add(new XElement(ns0000Namespace + "PageWatermarkImageScaleHeight", f.CurrentOption));
                        break;
                    case "Watermarks_Layering":
                        createConditionalXElement("psk:Layering", f.CurrentOption);
                        // The layering option is stored as an expanded name in the psk namespace,
                        // in the same "{namespace}value" form used for placement.
                        additionalElementList.Add(new XElement(pskNamespace + "Layering", "{" + pskNamespace + "}" + f.CurrentOption));
                        break;
                    case "Watermarks_Image Path":
                        // Setting 2 marks an image watermark, so the entry built later gets the
                        // image type even when a text option was also chosen earlier in the list.
                        existingWM = 2;
                        createConditionalXElement("ns0000:PageWatermarkImageFile", f.CurrentOption);
                        additionalElementList.Add(new XElement(ns0000Namespace + "PageWatermarkImageFile", f.CurrentOption));
                        break;
                    case "Watermarks_Positioning_Horizontal Offset(inches)":
                    case "Watermarks_WMPosition_Horizontal Offset(inches)":
                        // The whole-inch option is multiplied by 25400 before it is stored, so "2"
                        // becomes 50800. A fractional value such as "1.5" makes int.Parse throw.
                        int newXOffset = int.Parse(f.CurrentOption) * 25400;
                        createConditionalXElement_Integer("ns0000:PageWatermarkPlacementOffsetWidth", int.Parse(f.CurrentOption));
                        additionalElementList.Add(new XElement(ns0000Namespace + "PageWatermarkPlacementOffsetWidth", newXOffset));
                        break;
                    case "Watermarks_Positioning_Vertical Offset(inches)":
                    case "Watermarks_WMPosition_Vertical Offset(inches)":
                        int newYOffset = int.Parse(f.CurrentOption) * 25400;
                        createConditionalXElement_Integer("ns0000:PageWatermarkPlacementOffsetHeight", int.Parse(f.CurrentOption));
                        additionalElementList.Add(new XElement(ns0000Namespace + "PageWatermarkPlacementOffsetHeight", newYOffset));
                        break;
                    case "Watermarks_WMFontSize":
                        createConditionalXElement_Integer("psk:PageWatermarkTextFontSize", int.Parse(f.CurrentOption));
                        additionalElementList.Add(new XElement(pskNamespace + "PageWatermarkTextFontSize", f.CurrentOption));
                        break;
                    case "Watermarks_WMFormat":
                        // Find returns the first feature whose name contains
                        // "Watermarks_WMFormat", which is this feature when only one such name is
                        // present. A format of "None" adds nothing and leaves the text to
                        // Watermarks_Message.
                        if (printingFeatures.Find(x => x.FeatureName.Contains("Watermarks_WMFormat")).CurrentOption == "None")
                        {
                            continue;
                        }
                        string replaced = f.CurrentOption.ToString();
                        // Bracketed tokens become braced ones, and every space is removed,
                        // including spaces in literal text. For example, "[Username] [Date and
                        // Time]" becomes "{LogonName} {Date3} {Time}" after the token
                        // replacements, then "{LogonName}{Date3}{Time}" once spaces are stripped.
                        replaced = replaced.Replace('[', '{')
                                              .Replace(']', '}')
                                              .Replace("Username", "LogonName")
                                              .Replace("Page Number", "Page")
                                              .Replace("Document Name", "DocumentName")
                                              .Replace("Date and Time", "Date3} {Time")
                                              .Replace(" ", "");
                        createConditionalXElement("psk:PageWatermarkTextText", replaced);
                        additionalElementList.Add(new XElement(pskNamespace + "PageWatermarkTextText", replaced));

                        // Unlike every other case, this one also appends a ParameterInit node to
                        // the caller's ParamInitNodes list. That node is added even when the
                        // method later returns null.
                        var s = new XElement(psfNamespace + "ParameterInit", new XAttribute("name", "psk:PageWatermarkTextText"));
                        s.Add(new XElement(psfNamespace + "Value", new XAttribute(xsiNamespace + "type", "xsd:string")));
                        s.Element(psfNamespace + "Value").SetValue(replaced);
                        ParamInitNodes.Add(s);
                        break;
                    case "Watermarks_WMFontEscapement":
                        // "Angle" adds nothing here because the custom-angle feature supplies the
                        // value. Any option other than Horizontal or Vertical also adds nothing.
                        if (f.CurrentOption.Equals("Angle"))
                        {
                            continue;
                        }
                        if (f.CurrentOption.Equals("Horizontal"))
                        {
                            createConditionalXElement_Integer("psk:PageWatermarkTextAngle", 0);
                            additionalElementList.Add(new XElement(pskNamespace + "PageWatermarkTextAngle", "0"));
                        }
                        else if (f.CurrentOption.Equals("Vertical"))
                        {
                            createConditionalXElement_Integer("psk:PageWatermarkTextAngle", 90);
                            additionalElementList.Add(new XElement(pskNamespace + "PageWatermarkTextAngle", "90"));
                        }
                        break;
                    case "Watermarks_WMFontEscapement_WMCustomAngle":
                        createConditionalXElement_Integer("psk:PageWatermarkTextAngle", int.Parse(f.CurrentOption));
                        additionalElementList.Add(new XElement(pskNamespace + "PageWatermarkTextAngle", f.CurrentOption));
                        break;
                    // These three features store their raw integer text with no inch conversion,
                    // unlike the offset-in-inches cases above. int.Parse still checks that each
                    // one is an integer.
                    case "PageWatermarkPlacementOffsetWidth":
                        createConditionalXElement_Integer("ns0000:PageWatermarkPlacementOffsetWidth", int.Parse(f.CurrentOption));
                        additionalElementList.Add(new XElement(ns0000Namespace + "PageWatermarkPlacementOffsetWidth", f.CurrentOption));
                        break;
                    case "PageWatermarkPlacementOffsetHeight":
                        createConditionalXElement_Integer("ns0000:PageWatermarkPlacementOffsetHeight", int.Parse(f.CurrentOption));
                        additionalElementList.Add(new XElement(ns0000Namespace + "PageWatermarkPlacementOffsetHeight", f.CurrentOption));
                        break;
                    case "PageWatermarkTextRightToLeft":
                        createConditionalXElement_Integer("ns0000:PageWatermarkTextRightToLeft", int.Parse(f.CurrentOption));
                        additionalElementList.Add(new XElement(ns0000Namespace + "PageWatermarkTextRightToLeft", f.CurrentOption));
                        break;
                    case "Watermarks_Message":
                        // The message text is used only when the format is "None" or absent, so
                        // the two never both set PageWatermarkTextText.
                        if ((printingFeatures.Find(x => x.FeatureName.Contains("Watermarks_WMFormat"))?.CurrentOption ?? "None") == "None")
                        {
                            createConditionalXElement("psk:PageWatermarkTextText", f.CurrentOption);
                            additionalElementList.Add(new XElement(pskNamespace + "PageWatermarkTextText", f.CurrentOption));
                        }
                        break;
                    default:
                        break;
                }
            }

            // The merge runs only when XML was read and a watermark was chosen. Otherwise nothing
            // is written and null is returned.
            if (!string.IsNullOrEmpty(waterMarkNode) && existingWM != 0)
            {
                XDocument unifiedXml = XDocument.Parse(waterMarkNode);

                // Apply Linq to XML to find the last <PageWatermark> element
                XElement lastWatermark = unifiedXml.Root.Descendants(pskNamespace + "PageWatermark")
                    .Last();

                XElement newWatermark = null;
                string wmType = "";
                
                // For a text watermark with a default name, newWatermark stays null, so only the
                // in-place merge below can change the XML.
                if (existingWM == 1)
                {
                    wmType = "psk:Text";
                    if (!defaultWMs.Contains(wmTextContent))
                    {
                        // Create a new <PageWatermark> element based on the options
                        newWatermark = new XElement(pskNamespace + "PageWatermark",
                            new XAttribute("name", GeneratedWMName),
                            new XAttribute("type", wmType),
                            new XAttribute("displayname", wmTextContent)
                        );

                        foreach (XElement x in additionalElementList)
                        {
                            newWatermark.Add(x);
                        }
                    }
                }
                else
                {
                    // An image watermark always gets a new element. Its displayname is the last
                    // Watermarks option seen, or an empty string if that feature was absent or
                    // "[none]".
                    wmType = "ns0000:Image";
                    newWatermark = new XElement(pskNamespace + "PageWatermark",
                        new XAttribute("name", GeneratedWMName),
                        new XAttribute("type", wmType),
                        new XAttribute("displayname", wmTextContent)
                    );

                    foreach(XElement x in additionalElementList)
                    {
                        newWatermark.Add(x);
                    }
                }

                // A default entry is found by its name attribute, not its displayname, compared
                // case-insensitively, so "Draft" matches name="draft".
                if (defaultWMs.Contains(wmTextContent))
                {
                    // If a watermark with the same name exists, replace its values
                    var existingWatermark = 
                        unifiedXml.Root.Descendants(pskNamespace + "PageWatermark")
                        .Select(item => new { item = item, attr = item.Attribute("name") })
                        .Where(p => p.attr != null && string.Equals(p.attr.Value, wmTextContent, StringComparison.OrdinalIgnoreCase))
                        .Select(p => p.item).FirstOrDefault();

                    if (existingWatermark != null)
                    {
                        // Only children the entry already has are swapped for the new elements.
                        // Elements the entry lacks are not added.
                        foreach (XElement x in additionalElementList)
                        {
                            var existingElement = existingWatermark.Elements(x.Name).FirstOrDefault();

                            if (existingElement != null)
                            {
                                existingElement.ReplaceWith(x);
                            }
                        }
                        // The type attribute is updated even when no child matched. With
                        // existingWM at 2, a default entry switches to the image type.
                        existingWatermark.SetAttributeValue("type", wmType);
                    }
                }
                else if (isExists)
                {
                    // A custom name found in the first pass is located by displayname and replaced
                    // whole by the new element, which carries GeneratedWMName as its name
                    // attribute.
                    var existingWatermark = 
                        unifiedXml.Root.Descendants(pskNamespace + "PageWatermark")
                        .Select(item => new { item = item, attr = item.Attribute("displayname") })
                        .Where(p => p.attr != null && string.Equals(p.attr.Value, wmTextContent, StringComparison.OrdinalIgnoreCase))
                        .Select(p => p.item).FirstOrDefault();
                    
                    if (existingWatermark != null && newWatermark != null)
                        existingWatermark.ReplaceWith(newWatermark);
                }
                else if (newWatermark != null)
                {
                    // A new custom watermark is appended after the last existing entry, and the
                    // earlier entries keep their order.
                    lastWatermark.AddAfterSelf(newWatermark);
                }
                // The whole document, including every entry left untouched, is written back as a
                // single string value.
                string setWatermarkPropertyCommand = CreateSetPropertyCommand(QueueName, "CustomWatermarks", unifiedXml.ToString());
                // The updated XML is returned only when the property was written.
                return objPowershell.VExecute(setWatermarkPropertyCommand, false, out cmdOutput) ? unifiedXml : null;
            }
            return null;
        }
       
        /// <summary>
        /// Pushes cfgSettings.FeatureList onto the queue: it sorts the features, optionally waits,
        /// resets the DCU properties on update, then applies settings and locks.
        /// </summary>
        private void ApplyPreConfigSettings(string PortType, string QueueName)
        {
            logger.Info("ApplyPreConfigSettings entered.");

            List<Feature> physicalFeatures = new List<Feature>();
            List<Feature> printingFeatures = new List<Feature>();
            List<Feature> lockedFeatures = new List<Feature>();

            // Features are sorted by an exact, case-sensitive FeatureType match, and other types
            // are ignored. Locked features come only from printing features with a nonzero
            // IsLocked, so lockedFeatures is always a subset of printingFeatures.
            foreach (Feature settingsFeature in cfgSettings.FeatureList)
            {
                if (settingsFeature.FeatureType.Equals("physical"))
                {
                    physicalFeatures.Add(settingsFeature);
                }
                else if (settingsFeature.FeatureType.Equals("printing"))
                {
                    printingFeatures.Add(settingsFeature);
                    if (settingsFeature.IsLocked != 0)
                    {
                        lockedFeatures.Add(settingsFeature);
                    }
                }
            }
            bool isConfigSuccessful = true;

            // In case of a network printer, wait before applying the settings
            if (!string.IsNullOrEmpty(PortType) && (PortType.IndexOf("Local", StringComparison.OrdinalIgnoreCase) < 0))
            {
                var stopwatch = new Stopwatch();
                logger.Info("Stopwatch started.");
                stopwatch.Start();
                // Wait for the configured time (90000 ms by default) to ensure the printer is fully initialized
                // before applying the settings
                string bidiWaitTimeString = ConfigurationManager.AppSettings["BidiWaitTime"];
                try
                {
                    if (!int.TryParse(bidiWaitTimeString, out int bidiWaitTime))
                    {
                        bidiWaitTime = 90000;
                    }
                    System.Threading.Thread.Sleep(bidiWaitTime);
                }
                catch(Exception)
                {
                    System.Threading.Thread.Sleep(90000);
                }
                stopwatch.Stop();
                logger.Info("Stopwatch stopped.");
            }
            // Incase of DCU Option for Store Prints on, reset the Lock on Features first
            if(optionsInfo.Update != null)
            {
                Collection<PSObject> dcuLockRes;
                string setPropertyCommand = CreateSetPropertyCommand(QueueName, "DCU_policy", "{ }");
                if (objPowershell.VExecute(setPropertyCommand, false, out dcuLockRes))
                {
                    logger.Info("Lock reset successful");
                }
                else
                {
                    logger.Error("Lock reset failed");
                }
            }
            if (optionsInfo.Update != null)
            {
                Collection<PSObject> dcuPresetsRes;
                // PresetsFromDCU is overwritten with a single space under the same update
                // condition. As with the lock reset, a failure is only logged.
                string setPropertyCommand = CreateSetPropertyCommand(QueueName, "PresetsFromDCU", " ");
                if (objPowershell.VExecute(setPropertyCommand, false, out dcuPresetsRes))
                {
                    logger.Info("DCU Presets reset successful");
                }
                else
                {
                    logger.Error("DCU Presets reset sfailed");                   
                }
            }

            if (isConfigSuccessful)
            {
                // Physical settings, printing settings and locks are applied in that order, each
                // only for a non-empty list. Both apply calls also receive lockedFeatures, and
                // locking runs after both.
                if (physicalFeatures.Count != 0)
                {
                    logger.Info("Trying to apply physical settings.");
                    ApplyPhysicalSettings(physicalFeatures, QueueName, lockedFeatures);
                }

                if (printingFeatures.Count != 0)
                {
                    logger.Info("Trying to apply printing settings.");
                    ApplyPrintingSettings(printingFeatures, lockedFeatures, QueueName);
                }

                if (lockedFeatures.Count != 0)
                {
                    logger.Info("Trying to lock settings.");
                    ApplyLockOnFeatures(lockedFeatures, QueueName);
                }
            }
            
            logger.Info("ApplyPreConfigSettings complete.");
        }
    }
}
