/*
 * Applies a cfg file to a queue. PreConfigurationSettings reads it, and FeatureMapper's static
 * maps turn cfg feature and option names into driver property and print-ticket names. The results
 * are written three ways: as registry values under the queue's key, as printer properties set
 * through PowerShell, and into the queue's default print-ticket XML. Job options that live in the
 * compressed job-extension ticket are decompressed, edited with SetOption and SetParameter, and
 * compressed back by SaveJobExtPT. ProcessPreConfig reloads the maps and sets cfgSettings, which
 * the other methods read.
 */
using IXVEVO.Driver.Tools.PowershellCmdProcessor;
using IXVEVO.Driver.Tools.PrinterSettings;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Management.Automation;
using System.Xml.Linq;

namespace IXVEVO.Driver.Tools.PrintManagementLib
{
    /// <summary>
    /// Pre-configuration (cfg files): loading, physical settings, locks, and the print-ticket
    /// groups that ApplyPrintingSettings collects.
    /// </summary>
    public partial class PowerShellCommandGenerator : IPowerShellCommandGenerator
    {
        /// <summary>
        /// Print Schema framework namespace. Ticket elements are found and created under it, so
        /// elements in any other namespace are not matched.
        /// </summary>
        private static readonly XNamespace psf = "http://schemas.microsoft.com/windows/2003/08/printing/printschemaframework";
        /// <summary>
        /// Used for the xsi:type attribute on parameter values.
        /// </summary>
        private static readonly XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";

        /// <summary>The name a new custom watermark gets in the queue's watermark list.</summary>
        private readonly string GeneratedWMName = "ns0000:CustomWatermark_" + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Loads the install's or the update's cfg file for its queue (written to the queue's
        /// registry key too) and applies it; false when the file cannot be read.
        /// </summary>
        public bool ProcessPreConfig()
        {
            // The update section decides the queue: an update targets its -n queue and an install
            // the queueName field, so during an install this must run after the queue is created.
            bool update = optionsInfo.Update != null;
            string queue = update ? optionsInfo.Update.QueueName : queueName;
            cfgSettings = new PreConfigurationSettings(update ? optionsInfo.Update.CFGFileName : optionsInfo.Install.CFGFileName, queue, true);
            if (!cfgSettings.SetFeatures())
                return false;
            // The static maps are cleared before they are reloaded, so entries from an earlier cfg
            // in the same process, such as an earlier CSV row, do not carry over.
            FeatureMapper.featureMap.Clear();
            FeatureMapper.optionMap.Clear();
            FeatureMapper.loadFeatureMap();
            FeatureMapper.loadOptionMap();
            // An update passes no port type.
            ApplyPreConfigSettings(update ? null : optionsInfo.Install.PortType, queue);
            return true;
        }

        private static RegistryKey QueueKey(string queue, string subKey)
        {
            // CreateSubKey opens the key or creates it. The path is the constant prefix, the queue
            // name and the subkey, concatenated.
            return Registry.LocalMachine.CreateSubKey(InstallerConstants.ControlPrintersPath + queue + subKey);
        }

        /// <summary>
        /// Each physical feature becomes the device property it maps to and a value under the
        /// queue's DMCDriverData\Physical key.
        /// </summary>
        public void ApplyPhysicalSettings(List<Feature> physicalFeatures, string QueueName, List<Feature> LockedFeatures)
        {
            RegistryKey physicalKey = QueueKey(QueueName, InstallerConstants.PhysicalRegPath);
            foreach (Feature feature in physicalFeatures)
            {
                // Every physical feature is recorded in the registry, even one that has no device
                // property.
                physicalKey.SetValue(feature.FeatureName, feature.CurrentOption);
                // Only mappings whose property starts with Config: are sent as properties; any
                // other feature, mapped or not, is logged as unsupported.
                if (FeatureMapper.featureMap.TryGetValue(feature.FeatureName, out string property) && property.StartsWith("Config:"))
                {
                    if (Execute(CreateSetPropertyCommand(QueueName, property, feature.CurrentOption)))
                        logger.Info("Applied physical setting " + property + " = " + feature.CurrentOption, nameof(ApplyPhysicalSettings));
                    else
                        logger.Error("Failed to apply physical setting " + property, nameof(ApplyPhysicalSettings));
                }
                else
                {
                    logger.Warn("Unsupported physical feature - " + feature.FeatureName, nameof(ApplyPhysicalSettings));
                }
            }
            physicalKey.Close();
        }

        /// <summary>
        /// Records each locked feature under DMCLockData\Printing and sets the queue's DCU_policy
        /// property to a Policy list of {policyid, lock} entries.
        /// </summary>
        public void ApplyLockOnFeatures(List<Feature> LockedFeatures, string QueueName)
        {
            RegistryKey lockKey = QueueKey(QueueName, InstallerConstants.PrintingLockRegPath);
            JArray policies = new JArray();
            foreach (Feature feature in LockedFeatures)
            {
                lockKey.SetValue(feature.FeatureName, feature.CurrentOption);
                // A feature with no map entry uses its cfg name as the policy id.
                string policyId = FeatureMapper.featureMap.TryGetValue(feature.FeatureName, out string mapped) ? mapped : feature.FeatureName;
                policies.Add(new JObject { [InstallerConstants.PolicyID] = policyId, [InstallerConstants.Lock] = InstallerConstants.True });
            }
            lockKey.Close();
            // Serialised without indentation. An empty lock list still sets the property, with an
            // empty Policy array.
            string policy = new JObject { [InstallerConstants.Policy] = policies }.ToString(Newtonsoft.Json.Formatting.None);
            if (!Execute(CreateSetPropertyCommand(QueueName, InstallerConstants.LockedFeatures, policy)))
                logger.Error("Failed to lock features on " + QueueName, nameof(ApplyLockOnFeatures));
        }

        private static string TicketPath(string PTFolder, string QueueName)
        {
            // The folder, the DefaultPT constant, the queue name and .xml are joined with no
            // separator added.
            return PTFolder + InstallerConstants.DefaultPT + QueueName + ".xml";
        }

        /// <summary>The ticket's ParameterInit that holds the compressed job-extension ticket; null when it has none.</summary>
        private static XElement JobExtPTNode(XDocument ticket)
        {
            // Only direct children of the root are searched, and the name attribute must match
            // exactly.
            return ticket.Root.Elements(psf + InstallerConstants.PARAMETERINIT)
                .FirstOrDefault(p => (string)p.Attribute(InstallerConstants.NAME) == InstallerConstants.JOBEXTPT);
        }

        /// <summary>The ticket's job-extension ticket, decompressed; null when it has none.</summary>
        private static XElement ReadJobExtPT(XDocument ticket)
        {
            XElement jobExt = JobExtPTNode(ticket);
            // The node's Value is all of its text, which is the compressed string inside its Value
            // child.
            return jobExt == null ? null : XElement.Parse(StringCompressor.DecompressString(jobExt.Value));
        }

        /// <summary>Compresses the job-extension ticket back into the ticket and saves the ticket file.</summary>
        private static void SaveJobExtPT(XDocument ticket, XElement jobExt, string path)
        {
            // The ParameterInit is looked up again and its Value text replaced; a ticket without
            // one gets a new one appended.
            string compressed = StringCompressor.CompressString(jobExt.ToString());
            XElement node = JobExtPTNode(ticket);
            if (node == null)
                ticket.Root.Add(NewParameterInit(InstallerConstants.JOBEXTPT, InstallerConstants.XSD_STRING, compressed));
            else
                node.Element(psf + InstallerConstants.VALUE).Value = compressed;
            ticket.Save(path);
        }

        private static XElement NewParameterInit(string name, string type, object value)
        {
            return new XElement(psf + InstallerConstants.PARAMETERINIT, new XAttribute(InstallerConstants.NAME, name),
                new XElement(psf + InstallerConstants.VALUE, new XAttribute(xsi + InstallerConstants.TYPE, type), value));
        }

        /// <summary>Sets the feature's option in the ticket, adding the feature when it is missing.</summary>
        private static void SetOption(XElement ticket, string feature, string option)
        {
            // Any existing feature of that name is removed first, so exactly one remains; the
            // replacement is added at the end of the element.
            ticket.Elements(psf + InstallerConstants.FEATURE).Where(f => (string)f.Attribute(InstallerConstants.NAME) == feature).Remove();
            ticket.Add(new XElement(psf + InstallerConstants.FEATURE, new XAttribute(InstallerConstants.NAME, feature),
                new XElement(psf + InstallerConstants.OPTION, new XAttribute(InstallerConstants.NAME, option))));
        }

        /// <summary>Sets the ticket's parameter, replacing one of that name.</summary>
        private static void SetParameter(XElement ticket, string name, string type, object value)
        {
            ticket.Elements(psf + InstallerConstants.PARAMETERINIT).Where(p => (string)p.Attribute(InstallerConstants.NAME) == name).Remove();
            ticket.Add(NewParameterInit(name, type, value));
        }

        /// <summary>
        /// Marks the locked features that live in the job-extension ticket with lock="true" there.
        /// </summary>
        private void ApplyLockOnJobextPTFeatures(List<Feature> LockedFeatures, string PTFolder, string QueueName)
        {
            string path = TicketPath(PTFolder, QueueName);
            XDocument ticket = XDocument.Load(path);
            XElement jobExt = ReadJobExtPT(ticket);
            // A ticket without a job-extension part, or no lock list, leaves the file untouched.
            if (jobExt == null || LockedFeatures == null)
                return;
            bool locked = false;
            foreach (Feature feature in LockedFeatures)
            {
                // Features without a map entry are skipped, and the mapped name is matched against
                // the Feature elements of the job-extension ticket.
                if (!FeatureMapper.featureMap.TryGetValue(feature.FeatureName, out string name))
                    continue;
                foreach (XElement node in jobExt.Elements(psf + InstallerConstants.FEATURE).Where(f => (string)f.Attribute(InstallerConstants.NAME) == name))
                {
                    node.SetAttributeValue(InstallerConstants.Lock, InstallerConstants.True);
                    locked = true;
                }
            }
            // The file is rewritten only when at least one lock was set.
            if (locked)
                SaveJobExtPT(ticket, jobExt, path);
        }

        /// <summary>
        /// Writes the release mode (with its PIN or password), user name and job name into the
        /// job-extension ticket and saves the ticket.
        /// </summary>
        private void ApplyJobStorageSettings(Dictionary<string, string> jobStorage, XElement jobExt, XDocument ticket, string PTFolder, string QueueName)
        {
            // The release mode entry is required, since the indexer throws when the key is
            // missing; the other entries are optional.
            string mode = jobStorage[InstallerConstants.RELEASEMODE];
            FeatureMapper.optionMap.TryGetValue(mode, out string privateSecure);
            // A mode without an option-map entry falls back to private-secure off.
            SetOption(jobExt, InstallerConstants.JOBSTORAGEPRIVATESECURE, privateSecure ?? InstallerConstants.PRIVATESECUREOFF);
            // Normal storage turns job storage off, and any other mode stores a personal job. Only
            // the secure-encrypt mode turns encryption on.
            SetOption(jobExt, InstallerConstants.JOBSTORAGE, mode == InstallerConstants.NORMALSTORAGE ? InstallerConstants.JOBSTORAGEOFF : InstallerConstants.JOBSTORAGEPERSONALJOB);
            SetOption(jobExt, InstallerConstants.JOBENCRYPTIONMODE, mode == InstallerConstants.SECUREENCRYPT ? InstallerConstants.SECUREENCRYPTION : InstallerConstants.NOENCRYPTION);
            if (jobStorage.TryGetValue(InstallerConstants.RELEASEMODEPIN, out string pin))
                SetParameter(jobExt, InstallerConstants.PIN, InstallerConstants.XSD_STRING, pin);
            if (jobStorage.TryGetValue(InstallerConstants.RELEASEMODEPASSWORD, out string password))
                SetParameter(jobExt, InstallerConstants.PASSWORD, InstallerConstants.XSD_STRING, password);
            if (jobStorage.TryGetValue(InstallerConstants.RELEASEMODEUSERNAME, out string user))
            {
                // The default user name selects the current user; any other value is a custom name
                // and is also written as a parameter.
                bool current = user == InstallerConstants.DEFAULTUSERNAME;
                SetOption(jobExt, InstallerConstants.JOBSTORAGEUSERNAME, current ? InstallerConstants.USERNAMECURRENT : InstallerConstants.USERNAMECUSTOM);
                if (!current)
                    SetParameter(jobExt, InstallerConstants.USERNAME, InstallerConstants.XSD_STRING, user);
            }
            if (jobStorage.TryGetValue(InstallerConstants.RELEASEMODEJOBNAME, out string job))
            {
                bool auto = job == InstallerConstants.DEFAULTJOBNAME;
                SetOption(jobExt, InstallerConstants.JOBSTORAGEJOBNAME, auto ? InstallerConstants.JOBNAMEAUTO : InstallerConstants.JOBNAMECUSTOM);
                if (!auto)
                    SetParameter(jobExt, InstallerConstants.JOBNAME, InstallerConstants.XSD_STRING, job);
            }
            // The ticket is always saved, even when only the release mode was given.
            SaveJobExtPT(ticket, jobExt, TicketPath(PTFolder, QueueName));
            logger.Info("Applied job storage settings: " + mode, nameof(ApplyJobStorageSettings));
        }

        /// <summary>
        /// Scale manually sets the scale percentage; print document on scales to the target paper
        /// size, fitted and centred when scale to fit is on.
        /// </summary>
        private void ApplyScaleOrResizeSettings(Dictionary<string, string> scale, XDocument ticket, string PTFolder, string QueueName)
        {
            XElement root = ticket.Root;
            // Manual scaling needs the SCALE entry, which is converted to an integer.
            if (scale[InstallerConstants.SCALEORRESIZE] == InstallerConstants.SCALEMANUALLY)
            {
                SetOption(root, InstallerConstants.PAGESCALING, InstallerConstants.SCALETOFITOFF);
                SetParameter(root, InstallerConstants.PAGESCALINGSCALE, InstallerConstants.XSD_INTEGER, Convert.ToInt32(scale[InstallerConstants.SCALE]));
            }
            else
            {
                // Fit on centres the page and fit off aligns it top-left. Example: fit off with a
                // SCALE entry of 75 sets scaling off, top-left alignment and a scale parameter of
                // 75.
                bool fit = scale[InstallerConstants.SCALETOFIT] == InstallerConstants.ON;
                SetOption(root, InstallerConstants.PAGESCALING, fit ? InstallerConstants.SCALETOFITON : InstallerConstants.SCALETOFITOFF);
                SetOption(root, InstallerConstants.SCALEOFFSETALIGN, fit ? InstallerConstants.SCALEOFFSETALIGNCENTER : InstallerConstants.SCALEOFFSETALIGNTOPLEFT);
                string paper = scale[InstallerConstants.SCALEPAPERSIZE];
                SetParameter(root, InstallerConstants.TARGETMEDIASIZENAME, InstallerConstants.XSD_STRING,
                    FeatureMapper.optionMap.TryGetValue(paper, out string mapped) ? mapped : paper);
                if (!fit && scale.TryGetValue(InstallerConstants.SCALE, out string percent))
                    SetParameter(root, InstallerConstants.PAGESCALINGSCALE, InstallerConstants.XSD_INTEGER, Convert.ToInt32(percent));
            }
            // Scaling lives in the main ticket, not the job-extension part, so the document is
            // saved directly.
            ticket.Save(TicketPath(PTFolder, QueueName));
            logger.Info("Applied scale or resize settings.", nameof(ApplyScaleOrResizeSettings));
        }

        /// <summary>
        /// Special pages, in the order they are collected: the kind (front cover, back cover or
        /// insert blank pages), then blank or preprinted (before or after, and the page range, for
        /// blank pages), then paper type and paper source.
        /// </summary>
        private void ApplySpecialPagesSettings(List<string> values, XElement jobExt, XDocument ticket, string PTFolder, string QueueName)
        {
            // Blank pages read five values and covers read four, in the order of the summary.
            if (values[0] == InstallerConstants.INSERTBLANKPAGES)
            {
                SetOption(jobExt, InstallerConstants.DOCUMENTBLANKSHEETEXCEPTION1, InstallerConstants.NS_ON);
                // A before-page value gives 1; any other value gives 0.
                SetParameter(jobExt, "ns0000:BlankSheetExceptionBefore", InstallerConstants.XSD_INTEGER, values[1] == InstallerConstants.BEFOREPAGE ? 1 : 0);
                SetParameter(jobExt, "ns0000:BlankSheetExceptionUsageApplyPageRange", InstallerConstants.XSD_STRING, values[2]);
                SetParameter(jobExt, "ns0000:BlankSheetExceptionPageMediaType", InstallerConstants.XSD_STRING, values[3]);
                SetParameter(jobExt, "ns0000:BlankSheetExceptionPageMediaInputBin", InstallerConstants.XSD_STRING, values[4]);
            }
            else
            {
                // Any kind other than back cover is treated as front cover.
                string cover = values[0] == InstallerConstants.BACKCOVER ? InstallerConstants.DOCUMENTCOVERBACK : InstallerConstants.DOCUMENTCOVERFRONT;
                // The cover counts as blank when it equals the blank-or-preprinted constant or
                // starts with Blank in any case; otherwise it prints both.
                bool blank = values[1] == InstallerConstants.BLANKORPREPRINTED || values[1].StartsWith("Blank", StringComparison.OrdinalIgnoreCase);
                SetOption(jobExt, cover, blank ? InstallerConstants.BLANKCOVER : InstallerConstants.PRINTBOTH);
                // The parameter names are the cover option name plus a suffix.
                SetParameter(jobExt, cover + "PageMediaType", InstallerConstants.XSD_STRING, values[2]);
                SetParameter(jobExt, cover + "PageMediaInputBin", InstallerConstants.XSD_STRING, values[3]);
            }
            SaveJobExtPT(ticket, jobExt, TicketPath(PTFolder, QueueName));
            logger.Info("Applied special pages settings: " + values[0], nameof(ApplySpecialPagesSettings));
        }

        private string GetProperty(string QueueName, string property)
        {
            Execute(CreateGetPropertyCommand(QueueName, property), out Collection<PSObject> result);
            // The Value of the last returned object wins; no result gives null.
            return result?.Select(o => o.Properties[InstallerConstants.VALUE]?.Value?.ToString()).LastOrDefault();
        }

        private static XElement PresetElement(string name)
        {
            FeatureMapper.optionMap.TryGetValue(name, out string value);
            // A name without a map entry gets an empty value.
            return new XElement("Preset", new XAttribute(InstallerConstants.NAME, name), new XAttribute(InstallerConstants.VALUE, value ?? ""));
        }

        /// <summary>Sets PresetsFromDCU to the presets (printing shortcuts) the cfg file selects.</summary>
        private void ApplyPresetXml(string QueueName)
        {
            // Only shortcut features whose mapped option starts with an underscore become presets.
            // With no cfg loaded an empty Presets element is set.
            XElement presets = new XElement("Presets", (cfgSettings?.FeatureList ?? new List<Feature>())
                .Where(f => f.FeatureName.StartsWith(InstallerConstants.PRINTINGSHORTCUTS) && (FeatureMapper.optionMap.GetValueOrDefault(f.CurrentOption)?.StartsWith("_") ?? false))
                .Select(f => PresetElement(f.CurrentOption)));
            if (!Execute(CreateSetPropertyCommand(QueueName, InstallerConstants.SelectedPresets, presets.ToString(SaveOptions.DisableFormatting))))
                logger.Error("Failed to set the presets of " + QueueName, nameof(ApplyPresetXml));
        }

        /// <summary>Adds the default presets the cfg file does not name to PresetsFromDCU.</summary>
        private void ApplyDefaultPresets(string QueueName)
        {
            // Existing presets are kept and every default is appended; the names are not compared
            // with the entries already there.
            string current = GetProperty(QueueName, InstallerConstants.SelectedPresets);
            XElement presets = string.IsNullOrWhiteSpace(current) ? new XElement("Presets") : XElement.Parse(current);
            foreach (string preset in FeatureMapper.Presets)
                presets.Add(PresetElement(preset));
            if (!Execute(CreateSetPropertyCommand(QueueName, InstallerConstants.SelectedPresets, presets.ToString(SaveOptions.DisableFormatting))))
                logger.Error("Failed to set the default presets of " + QueueName, nameof(ApplyDefaultPresets));
        }

        /// <summary>
        /// Keeps only the capabilities' watermark option the cfg selects (none, text or image) and
        /// collects the parameter that names the chosen watermark.
        /// </summary>
        private void presetWatermark(XElement watermarkFeature, List<Feature> printingFeatures, List<XElement> ParamInitNodes, string QueueName)
        {
            // A missing Watermarks feature counts as [none], and an image path feature picks the
            // image option over text.
            string text = printingFeatures.Find(f => f.FeatureName == "Watermarks")?.CurrentOption ?? "[none]";
            bool image = printingFeatures.Any(f => f.FeatureName == "Watermarks_Image Path");
            string option = text == "[none]" ? "psk:None" : image ? "ns0000:Image" : "psk:Text";
            // Every other option is removed from the capabilities feature, leaving only the
            // selected one.
            watermarkFeature.Elements(psf + InstallerConstants.OPTION).Where(o => (string)o.Attribute(InstallerConstants.NAME) != option).Remove();
            if (text == "[none]")
                return;
            // The three built-in names are used as they are; any other text gets this instance's
            // generated name.
            string name = new[] { "Confidential", "Draft", "SAMPLE" }.Contains(text) ? text : GeneratedWMName;
            ParamInitNodes.Add(NewParameterInit(InstallerConstants.WMParamWmName, InstallerConstants.XSD_STRING, name));
        }
    }
}
