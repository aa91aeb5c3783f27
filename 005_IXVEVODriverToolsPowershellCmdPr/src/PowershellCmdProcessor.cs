/*
 * Runs PowerShell scripts and moves print settings between Windows print queues through XML files
 * on disk. PowerShellExecutor runs a batch of scripts in an in-process runspace and, if any script
 * reports errors, runs the whole batch again in a separate PowerShell process. PrintTicketHelper
 * shares one folder path, TempPath, across its methods, so CreatePTFolder must run first. The
 * caching methods then write each queue's capabilities and default and user tickets there as XML.
 * ApplyPTOnQueue rewrites feature and option names in those files, merges them into the queues and
 * commits them. CleanupPTFolder deletes the folder.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.Printing;
using System.IO;
using System.Xml.XPath;
using System.Xml.Linq;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Configuration;

namespace IXVEVO.Driver.Tools.PowershellCmdProcessor
{
    /// <summary>
    /// Every execution method returns true when no script reported errors and false when at least
    /// one did, and each logs errors rather than throwing them.
    /// </summary>
    public class PowerShellExecutor : IPowerShellEx
    {
        public PowerShellExecutor() { }

        /// <summary>
        /// Single-script form that wraps the list overload. result stays null only if the list
        /// overload produced no collections, and holds that script's output otherwise.
        /// </summary>
        public bool VExecute(string command, bool continueOnError, out Collection<PSObject> result)
        {
            result = null;

            List<Collection<PSObject>> listR = new List<Collection<PSObject>>();
            // listR is replaced by the out argument, so the list created above only satisfies
            // definite assignment.
            bool ret = VExecute(new List<string>() { command }, continueOnError, out listR);
            if (listR.Count > 0)
            {
                result = listR[0];
            }

            return ret;
        }

        /// <summary>
        /// Returns the outcome and output of the last attempt. When the in-process run reports an
        /// error, the batch is rerun from its first script out of process, and result is
        /// overwritten with that run's collections. Scripts that had side effects therefore run
        /// twice.
        /// </summary>
        public bool VExecute(List<string> commands, bool continueOnError, out List<Collection<PSObject>> result)
        {
            logger.Info("Poweshell command Execution started.", "VExecute");
            logger.Info("Process architecture: " + (Environment.Is64BitProcess ? "64" : "86"), "VExecute");

            // false here means at least one script had errors, which is the only case that
            // triggers the out-of-process rerun.
            bool bErrorFound = VExecuteInProc(commands, continueOnError, out result);
            if (!bErrorFound)
                bErrorFound = VExecuteOutProc(commands, continueOnError, out result);

            logger.Info("Poweshell command Execution finished.", "VExecute");

            return bErrorFound;
        }

        /// <summary>
        /// result gets one collection per script that ran, in order. When continueOnError is false,
        /// the list ends with the first script that reported errors; for example, three scripts
        /// where the second fails give two entries and a false return.
        /// </summary>
        private bool VExecuteInProc(List<string> commands, bool continueOnError, out List<Collection<PSObject>> result)
        {
            logger.Info("Poweshell (inproc) command Execution started.", "VExecuteInProc");
            bool bErrorFound = true;
            result = new List<Collection<PSObject>>();

            // A new runspace per call means no variables or imported modules carry over from
            // earlier calls, though the scripts in one batch do share them.
            using (Runspace runspace = RunspaceFactory.CreateRunspace())
            {
                runspace.Open();
                PowerShell ps = PowerShell.Create();
                ps.Runspace = runspace;

                using (ps)
                {
                    foreach (string command in commands)
                    {
                        // AddScript appends to the pending pipeline, so without the Clear below
                        // each loop pass would run every earlier script again along with the new
                        // one.
                        ps.AddScript(command);
                        Collection<PSObject> rs = ps.Invoke();
                        ps.Commands.Clear();
                        // Output is kept even when the script had errors, because non-terminating
                        // errors still let a script produce objects.
                        result.Add(rs);

                        // HadErrors covers the script just invoked; the error records are read
                        // from the shared Error stream before it is cleared.
                        if (ps.HadErrors)
                        {
                            bErrorFound = false;
                            PSDataCollection<ErrorRecord> errors = ps.Streams.Error;
                            logger.Error("Error executing command {0}: ", command);
                            foreach (ErrorRecord err in errors)
                            {
                                logger.Error(err.Exception.Message, "VExecuteInProc");                                
                            }

                            // Clearing the stream means the next failing script logs only its own
                            // error records, not those of earlier scripts.
                            ps.Streams.Error.Clear();

                            if (!continueOnError)
                                break;
                        }
                    }
                }
                runspace.Close();
            }

            logger.Info("Poweshell (inproc) command Execution finished.", "VExecuteInProc");
            return bErrorFound;
        }

        /// <summary>
        /// Same loop and return rules as the in-process version, but the scripts run in a child
        /// PowerShell process that this method starts and disposes.
        /// </summary>
        private bool VExecuteOutProc(List<string> commands, bool continueOnError, out List<Collection<PSObject>> result)
        {
            logger.Info("Poweshell (inproc) command Execution started.", "VExecuteOutProc");
            bool bErrorFound = true;
            result = new List<Collection<PSObject>>();

            using (PowerShellProcessInstance powershellProcessInstance = new PowerShellProcessInstance())
            {
                string fileName = powershellProcessInstance.Process.StartInfo.FileName;
                // In a 32-bit process on 64-bit Windows, the PowerShell path points under
                // SysWOW64. Swapping in the sysnative alias makes the child the 64-bit PowerShell.
                // The whole path is lowercased, which is harmless because Windows file names are
                // case-insensitive.
                fileName = fileName.ToLowerInvariant().Replace(@"\syswow64", @"\sysnative");
                powershellProcessInstance.Process.StartInfo.FileName = fileName;

                ////Outproc runspace
                using (Runspace runspace = RunspaceFactory.CreateOutOfProcessRunspace(null, powershellProcessInstance))
                {
                    // Opening the runspace starts the child process with the edited StartInfo, so
                    // the file name must be changed before this call.
                    runspace.Open();
                    PowerShell ps = PowerShell.Create();
                    ps.Runspace = runspace;

                    using (ps)
                    {
                        foreach (string command in commands)
                        {
                            ps.AddScript(command);
                            Collection<PSObject> rs = ps.Invoke();
                            ps.Commands.Clear();
                            result.Add(rs);

                            if (ps.HadErrors)
                            {
                                bErrorFound = false;
                                PSDataCollection<ErrorRecord> errors = ps.Streams.Error;
                                logger.Error("Error executing command {0}: ", command);
                                foreach (ErrorRecord err in errors)
                                { 
                                    logger.Error(err.Exception.Message, "VExecuteOutProc"); 
                                }

                                ps.Streams.Error.Clear();

                                if (!continueOnError)
                                    break;
                            }
                        }
                    }

                    runspace.Close();

                }
            }

            logger.Info("Poweshell (inproc) command Execution finished.", "VExecuteOutProc");
            return bErrorFound;
        }
    }

    /// <summary>
    /// The instance is stateful: TempPath, set by CreatePTFolder or by the dictionary form of
    /// ApplyPTOnQueue, decides where every XML file is read and written.
    /// </summary>
    public class PrintTicketHelper : IPTHelper
    {


        /// <summary>
        /// Base folder for every cached file name. While it is null, concatenation treats it as
        /// empty, so names such as "\IncomingPT_User_q.xml" point at the root of the current drive.
        /// </summary>
        private string TempPath = null;

        /// <summary>
        /// When true, the folder is placed under the process's current directory instead of the
        /// user temp folder.
        /// </summary>
        public bool InCurrentDirectory { get; set; }

        public PrintTicketHelper()
        {
            InCurrentDirectory = false;

        }


        /// <summary>
        /// Returns the full folder path, or null on any failure. The folder is created only if
        /// missing, so existing cached files survive. TempPath is updated before the directory is
        /// created, so it may be set even when null is returned.
        /// </summary>
        public string CreatePTFolder(string CachePTFolderName)
        {
            logger.Info("Create Print ticket folder", "CreatePTFolder");
            try
            {           
                // Path.GetTempPath already ends in a separator, which is why only the
                // current-directory branch adds one. For example, folder "PT" under current
                // directory C:\work gives C:\work\PT.
                if(!InCurrentDirectory)
                    TempPath = Path.GetTempPath();                
                else
                    TempPath = System.IO.Directory.GetCurrentDirectory() + @"\";
                TempPath += CachePTFolderName;
                bool exists = System.IO.Directory.Exists(TempPath);
                if (!exists)
                {
                    System.IO.Directory.CreateDirectory(TempPath);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error creating temp PT folder");
                logger.Error("Error creating temp PT folder", "CreatePTFolder");
                return null;
            }
            return TempPath;
        }


        /// <summary>
        /// Recursively deletes whatever TempPath points to. It returns true if the folder is
        /// absent, including when TempPath is still null, and false only if the delete throws.
        /// </summary>
        public bool CleanupPTFolder()
        {
            logger.Info("Cleaning temporary Print Ticket folder.", "CleanupPTFolder");
            try
            {
                bool exists = System.IO.Directory.Exists(TempPath);
                if (exists)
                {
                    System.IO.Directory.Delete(TempPath, true);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error Cleaning up ..");
                logger.Error("Error Cleaning up ..", "CleanupPTFolder");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Saves the queue's print capabilities to IncomingPC_&lt;queue&gt;.xml, overwriting any
        /// earlier file. It returns false if the queue cannot be opened with administrator access
        /// or the file cannot be written.
        /// </summary>
        public bool CachePrintCapability(string QueueName)
        {
            logger.Info("Cache Print Ticket", "CachePrintCapability");
            try
            {
                using PrintServer Server = new PrintServer();
                using PrintQueue Queue = new PrintQueue(Server, QueueName, PrintSystemDesiredAccess.AdministratePrinter);
                // The capabilities come back as an in-memory stream; WriteTo copies its full
                // contents into the file regardless of the stream's position.
                System.IO.MemoryStream capabilityStream = Queue.GetPrintCapabilitiesAsXml();
                string FileName = TempPath + @"\" + "IncomingPC_" + QueueName + ".xml";
                using (System.IO.FileStream capabilityFileStream = new System.IO.FileStream(FileName, System.IO.FileMode.Create))
                {
                    capabilityStream.WriteTo(capabilityFileStream);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error caching print capability.");
                logger.Error("Error caching print capability.", "CachePrintCapability");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes two snapshots per queue, IncomingPT_Default_&lt;queue&gt;.xml and
        /// IncomingPT_User_&lt;queue&gt;.xml. These are the exact names ApplyPTOnQueue later reads
        /// back, so the prefixes must stay in step.
        /// </summary>
        public bool CachePTForQueue(string QueueName)
        {
            logger.Info("Cache Print ticket(s)", "CachePTForQueue");
            try
            {
                using PrintServer Server = new PrintServer();
                using PrintQueue Queue = new PrintQueue(Server, QueueName, PrintSystemDesiredAccess.AdministratePrinter);
                PrintTicket ptDefault = Queue.DefaultPrintTicket;
                string FileName = TempPath + @"\" + "IncomingPT_Default_" + QueueName + ".xml";
                using (System.IO.FileStream ptFileStream = new System.IO.FileStream(FileName, System.IO.FileMode.Create))
                {
                    ptDefault.SaveTo(ptFileStream);
                }

                // If the user ticket fails after the default file is written, the default file
                // stays on disk while the method returns false.
                PrintTicket ptUser = Queue.UserPrintTicket;
                FileName = TempPath + @"\" + "IncomingPT_User_" + QueueName + ".xml";
                using (System.IO.FileStream ptFileStream = new System.IO.FileStream(FileName, System.IO.FileMode.Create))
                {
                    ptUser.SaveTo(ptFileStream);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error Caching print ticket(s)");
                logger.Error("Error Caching print ticket(s)", "CachePTForQueue");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the single-queue caching for every key. The value dictionaries are not read here.
        /// The first failing queue stops the loop, and files already written for earlier queues
        /// remain.
        /// </summary>
        public bool CachePTForQueue(Dictionary<string, Dictionary<string, string>> PrinterDict)
        {
            logger.Info("Cache Print ticket(s)", "CachePTForQueue");
            try
            {
                // Each queue opens its own server and queue objects, and the using declarations
                // dispose them at the end of every pass.
                foreach (KeyValuePair<string, Dictionary<string, string>> kvp in PrinterDict)
                {
                    using PrintServer Server = new PrintServer();
                    using PrintQueue Queue = new PrintQueue(Server, kvp.Key, PrintSystemDesiredAccess.AdministratePrinter);
                    PrintTicket ptDefault = Queue.DefaultPrintTicket;
                    string FileName = TempPath + @"\" + "IncomingPT_Default_" + kvp.Key + ".xml";
                    using (System.IO.FileStream ptFileStream = new System.IO.FileStream(FileName, System.IO.FileMode.Create))
                    {
                        ptDefault.SaveTo(ptFileStream);
                    }

                    PrintTicket ptUser = Queue.UserPrintTicket;
                    FileName = TempPath + @"\" + "IncomingPT_User_" + kvp.Key + ".xml";
                    using (System.IO.FileStream ptFileStream = new System.IO.FileStream(FileName, System.IO.FileMode.Create))
                    {
                        ptUser.SaveTo(ptFileStream);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error Caching print ticket(s)");
                logger.Error("Error Caching print ticket(s)", "CachePTForQueue");
                return false;
            }

            return true;
        }

        // Update NUp feature name in XPS formatted PT file
        private void ConfigureNUpForUPDPT(string PT)
        {
            XNamespace nsps = @"http://schemas.microsoft.com/windows/2003/08/printing/printschemaframework";
            string NUpFeature = "psk:JobNUpAllDocumentsContiguously";
            string DocNUpFeature = "psk:DocumentNUp";
            try
            {
                // The file is edited in place. Only the first matching Feature is renamed and the
                // file is rewritten only in that case. Matching is a plain string comparison on
                // the name attribute, so a file that uses a prefix other than psk is left
                // unchanged.
                XElement el = XElement.Load(PT);
                // A Feature without a name attribute makes this comparison throw. The catch below
                // then logs the failure and leaves the file untouched.
                IEnumerable<XElement> results = from item in el.Descendants(nsps + "Feature")
                                                where item.Attribute("name").Value == NUpFeature
                                                select item;
                // If N-Up feature node not avaiable in PT then donot change anything in PT User file
                if (results.Any())
                {
                    XElement nUpFeature = results.First();
                    nUpFeature.Attribute("name").SetValue(DocNUpFeature);
                    el.Save(PT);
                }
                else
                {
                    Console.WriteLine("N-Up feature not available for this queue");
                    logger.Error("N-Up feature node not available for this Queue", "ConfigureNUpForUPDPT");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error during updating N-Up feature name.");
                Console.WriteLine("N-Up setting would not be migrated for this Queue.");
                logger.Error("Error during updating N-Up feature name.", e.Message);
            }
        }

        // Update Papertype feature name and options in XPS formatted PT file
        private void ConfigurePapertypeUPDPT(string PT)
        {
            // Maps old paper-type option names to new ones, several of them many-to-one: both
            // ns0000:HP_PRES_SOFT_GLOSS_120G and ns0000:HP_PRESENTATION_SOFT_GLOSS become
            // ns0000:HPPresentationSoftGloss120gsm. Keys are matched exactly and case-sensitively,
            // including the prefix text.
            XNamespace nsps = @"http://schemas.microsoft.com/windows/2003/08/printing/printschemaframework";
            string PaperTypeFeature = "psk:PageMediaType";
            Dictionary<string, string> PTConvertDict = new Dictionary<string, string>() 
            {
                { "ns0000:AUTO", "psk:AutoSelect" },
                { "ns0000:PLAIN", "psk:Plain" },
                { "ns0000:HP_ECOSMART_LITE", "ns0000:HPEcoSMARTLite" },
                { "ns0000:HP_LASERJ_90G", "ns0000:HPLaserJet90gsm" },
                { "ns0000:LIGHT", "ns0000:light" },
                { "ns0000:INTERMEDIATE", "ns0000:intermediate" },
                { "ns0000:BOND", "psk:Bond" },
                { "ns0000:RECYCLED", "ns0000:recycled" },
                { "ns0000:HP_COLOR_LASER_MATTE_105G", "ns0000:HPColorLaser105gsm" },
                { "ns0000:PREM_CHOICE_MATTE_120G", "ns0000:HPPremium_120gsm" },
                { "ns0000:HP_PREM_PRES_MATTE_120", "ns0000:HPPremiumPresentationMatte" },
                { "ns0000:HP_PRES_SOFT_GLOSS_120G", "ns0000:HPPresentationSoftGloss120gsm" },
                { "ns0000:HP_PRESENTATION_SOFT_GLOSS", "ns0000:HPPresentationSoftGloss120gsm" },
                { "ns0000:HP_PROFESSIONAL_SOFT_GLOSS", "ns0000:HPProfessionalGlossy130gsm" },
                { "ns0000:HP_PRESENTATION_GLOSSY_130G", "ns0000:HPProfessionalGlossy130gsm" },
                { "ns0000:MIDWEIGHT_96_110G", "ns0000:midweight" },
                { "ns0000:HEAVY", "ns0000:heavy" },
                { "ns0000:GLOSS", "ns0000:midweightGlossy" },
                { "ns0000:HEAVY_GLOSSY", "ns0000:heavyGlossy" },
                { "ns0000:MATTE_TYPE", "ns0000:matte" },
                { "ns0000:HP_COLOR_LASER_BROCHURE_MATTE_160G", "ns0000:HPSuperiorMatte160gsm" },
                { "ns0000:HP_COLOR_LASER_BROUCHER_GLOSSY_160G", "ns0000:HPSuperiorGlossy160gsm" },
                { "ns0000:HP_TRIFOLD_CL_BROC_160G", "ns0000:HPTrifoldBrochureGlossy" },
                { "ns0000:EXTRA_HEAVY", "ns0000:extraHeavy" },
                { "ns0000:EXTRA_HEAVY_GLOSSY", "ns0000:extraHeavyGloss" },
                { "ns0000:MATTE_BROCHURE", "ns0000:matteBrochure" },
                { "ns0000:HP_BROCHURE_FLYER_MATTE", "ns0000:HPBrochureAndFlyerPaperMatte" },
                { "ns0000:HP_COVER_MATTE_200", "ns0000:HPMatteCover200gsm" },
                { "ns0000:HP_PHOTO_MATTE_200G", "ns0000:HPMattePhoto200gsm" },
                { "ns0000:HP_COLOR_LASER_PHOTO_GLOSSY", "ns0000:HPGlossPhoto220gsm" },
                { "ns0000:HP_CL_Photo_Glossy_220g_FP", "ns0000:HPGlossPhoto220gsmFasterPrinting" },
                { "ns0000:HP_CL_Photo_Glossy_220g_HG", "ns0000:HPGlossPhoto220gsmHigherGloss" },
                { "ns0000:CARDSTOCK176", "psk:CardStock" },
                { "ns0000:CARDGLOSSY", "ns0000:cardstockGlossy" },
                { "ns0000:MATTE_COVER", "ns0000:matteCover" },
                { "ns0000:HP_PREM_INKJ_TRANS", "ns0000:HPPremiumInkjetTransparency" },
                { "ns0000:COLOR_TRANSPARENCY", "ns0000:transparencyColorLaser" },
                { "ns0000:MONO_TRANSPARENCY", "ns0000:transparencyMonoLaser" },
                { "ns0000:LABELS", "psk:Label" },
                { "ns0000:LETTERHEAD", "ns0000:stationeryletterhead" },
                { "ns0000:ENVELOPE", "psk:EnvelopePlain" },
                { "ns0000:HEAVY_ENVELOPE", "ns0000:HeavyEnvelope" },
                { "ns0000:HP_TRIFOLD_BROCHURE_GLOSSY_180G", "ns0000:stationerypreprinted" },
                { "ns0000:PREPUNCHED", "ns0000:stationeryprepunched" },
                { "ns0000:COLOR", "ns0000:color" },
                { "ns0000:ROUGH", "ns0000:rough" },
                { "ns0000:HEAVY_ROUGH", "ns0000:heavyRough" },
                { "ns0000:VELLUM", "ns0000:vellum" },
                { "ns0000:HP_PREM_INKJET_PAPER", "ns0000:HPPremiumInkjet" },
                { "ns0000:THICK_PLAIN", "ns0000:thickPlain" },
                { "ns0000:RETAIL_SHELF_EDGE_LABELS", "ns0000:ShelfEdgeLabels" },
                { "ns0000:HP_GLOSSY_EDGELINE_180", "ns0000:HPGlossyEdgeline180g" },
                { "ns0000:HP_CL_PHOTO_GlOSSY_220G", "ns0000:HPGlossPhoto220gsmFasterPrinting" },
                { "ns0000:ADVANCED_PHOTO_PAPERS", "ns0000:HPAdvancedPhoto" },
                { "ns0000:OTHER_PHOTO_PAPER", "ns0000:photoOther" },
                { "ns0000:HP_EVERYDAY_PHOTO_PAPER_MATTE", "ns0000:HPEverydayPhotoMatte" },
                { "ns0000:CARDSTOCK", "ns0000:cardstockGeneral" },
                { "ns0000:OTHER_TRANSPARENCY_FILMS", "ns0000:transparencyOther" },
                { "ns0000:OPAQUEFILM", "ns0000:filmOpaque" },
                { "ns0000:HP_PREMIUM_PLUS_PHOTO", "ns0000:HPPremiumPlusPhoto" },
                { "ns0000:HP_BROCHURE_MATTE_180G", "ns0000:HPBrochureMatte180gsm" },
                { "ns0000:HP_BROCHURE_GLOSSY", "ns0000:HPSuperiorGlossy160gsm" },
                { "ns0000:LIGHT_ROUGH_TYPE", "ns0000:lightRough" },
                { "ns0000:LIGHT_BOND_TYPE", "ns0000:lightBond" },
                { "ns0000:PAPERBOARD_221_255G", "ns0000:lightPaperboard" },
                { "ns0000:PAPERBOARD_256_300G", "ns0000:Paperboard" },
                { "ns0000:PAPERBOARD_301G_PLUS", "ns0000:heavyPaperboard" },
                { "psk:Transparency", "ns0000:transparency" },
                { "ns0000:HP_MATTE_90G", "ns0000:HPMatte90gsm" }
            };
            try
            {
                // The file is edited in place. Only the first PageMediaType Feature and its first
                // Option are changed, and any other options under that feature are left alone.
                XElement el = XElement.Load(PT);
                IEnumerable<XElement> results = from item in el.Descendants(nsps + "Feature")
                                                where item.Attribute("name").Value == PaperTypeFeature
                                                select item;
                // If PaperType feature node not avaiable in PT then donot change anything in PT User file
                if (results.Any())
                {
                    XElement paperTypeFeature = results.First();
                    // First throws when the feature has no Option. The catch then logs the error
                    // and leaves the file unchanged.
                    XElement paperTypeOption = paperTypeFeature.Descendants(nsps + "Option").First();
                    string paperType = paperTypeOption.Attribute("name").Value;
                    string newPaperType = null;

                    // For example, ns0000:BOND becomes psk:Bond. An unlisted value such as
                    // ns0000:UNKNOWN falls to the else branch and becomes psk:AutoSelect, so an
                    // unknown paper type is always replaced rather than kept.
                    if (PTConvertDict.TryGetValue(paperType, out newPaperType))
                    {
                        paperTypeOption.Attribute("name").SetValue(newPaperType);
                        el.Save(PT);
                    }
                    else
                    {
                        paperTypeOption.Attribute("name").SetValue("psk:AutoSelect");
                        el.Save(PT);
                    }
                }
                else
                {
                    Console.WriteLine("Paper type feature not available for this queue");
                    logger.Error("Paper type feature node not available for this Queue", "ConfigurePapertypeUPDPT");
                }
            }
            catch (Exception e)
            {
                logger.Error("Error during updating Paper type feature name.", e.Message);
            }
        }

        // Merge and vilidate print ticket on system print queue. Import the print ticket from Convert Queue to System Queue
        public bool ApplyPTOnQueue(Dictionary<string, Dictionary<string, string>> PrinterDict)
        {
            // When InCurrentDirectory is set, TempPath is rebuilt from the current directory and
            // the migration folder constant, so CreatePTFolder need not have run on this instance.
            // Otherwise TempPath must already be set.
            logger.Info("Merge and Validate Default Print Ticket.", "ApplyPTOnQueue");
            if (InCurrentDirectory)
                TempPath = Directory.GetCurrentDirectory() + @"\" + InstallerConstants.MigrationPTFolder;
            try
            {
                #region InitializeUPD
                // Updating Print Ticket UPD features: NUp setting name and Paper type setting options
                foreach (KeyValuePair<string, Dictionary<string, string>> kvp in PrinterDict)
                {
                    Dictionary<string, string> dictPrinterDetails = kvp.Value;
                    string nPort;
                    // A missing PortType key leaves nPort null. Null is not equal to "Local", so
                    // such a queue also waits.
                    dictPrinterDetails.TryGetValue("PortType", out nPort); // for bidi localport value is Local (hence local port doesn't have helper port)
                    // Need to wait for helper port creation
                    if (nPort != "Local")
                    {
                        // BidiWaitTime is read as milliseconds. A missing or non-numeric value
                        // parses to 0 and gives no wait. A negative value other than -1 makes
                        // Sleep throw, which falls back to the 90-second wait, and -1 waits
                        // forever.
                        string strWaitTime = ConfigurationManager.AppSettings["BidiWaitTime"];
                        try
                        {
                            int iValue = 0;
                            int.TryParse(strWaitTime, out iValue);
                            // The wait repeats for each non-Local queue. With BidiWaitTime set to
                            // 30000 and three such queues, the loop sleeps for 90 seconds in
                            // total.
                            System.Threading.Thread.Sleep(iValue);
                        }
                        catch (Exception E)
                        {
                            // if this doesn't work, wait for 90 seconds to establish helper ports with real device.
                            System.Threading.Thread.Sleep(90 * 1000);
                        }
                    }
                    Console.WriteLine("Applying Print settings to " + kvp.Key);
                    using PrintServer Server = new PrintServer();
                    using PrintQueue Queue = new PrintQueue(Server, kvp.Key, PrintSystemDesiredAccess.AdministratePrinter);
                    // The user ticket is processed first: its cached file is edited in place by
                    // both Configure methods, then merged and committed before the feature
                    // migration below rewrites it again.
                    string FileName = TempPath + @"\" + "IncomingPT_User_" + kvp.Key + ".xml";
                    // Update NUp feature name and Papertype feature options in PT file
                    ConfigureNUpForUPDPT(FileName);
                    // Both Configure methods catch their own exceptions. If the file is missing or
                    // malformed, the failure surfaces only when the FileStream or PrintTicket
                    // constructor below throws, and the outer catch returns false.
                    ConfigurePapertypeUPDPT(FileName);
                    using (System.IO.FileStream ptFileStream = new System.IO.FileStream(FileName, System.IO.FileMode.Open))
                    {
                        PrintTicket userPT = new PrintTicket(ptFileStream);
                        // Merging onto the queue's current user ticket lets the queue drop or
                        // adjust settings it does not support. Only the validated result is
                        // stored.
                        ValidationResult result = Queue.MergeAndValidatePrintTicket(Queue.UserPrintTicket, userPT);
                        Queue.UserPrintTicket = result.ValidatedPrintTicket;
                    }
                    // The user ticket is committed before it is read back, so the New file written
                    // below reflects what the queue accepted.
                    Queue.Commit();
                    Server.Commit();
                    // Save the merged print ticket to file
                    PrintTicket ptUser = Queue.UserPrintTicket;
                    // The validated ticket is saved separately from the incoming file, so the
                    // mapping step can compare the edited incoming file with what the queue
                    // accepted.
                    string FilePathAfterPTChange = TempPath + @"\" + "IncomingPT_User_New_" + kvp.Key + ".xml";
                    using (System.IO.FileStream ptFileStream = new System.IO.FileStream(FilePathAfterPTChange, System.IO.FileMode.Create))
                    {
                        ptUser.SaveTo(ptFileStream);
                    }
                    if (File.Exists(FileName))
                    {
                        // FeatureList.json is read from the process's current directory, not from
                        // TempPath. If it cannot be read, the dictionary comes back empty and the
                        // New file is saved with no option changes.
                        Dictionary<string, string> dictFeatureValues = ParseAndFillJson(Path.Combine(".", "FeatureList.json"), FileName);
                        MigrateFeaturesAndOptions(FilePathAfterPTChange, dictFeatureValues);
                        // This second assignment replaces the user ticket with the rewritten file
                        // as is, without another merge and validation.
                        using (System.IO.FileStream ptFileStream = new System.IO.FileStream(FilePathAfterPTChange, System.IO.FileMode.Open))
                        {
                            PrintTicket userPT = new PrintTicket(ptFileStream);
                            Queue.UserPrintTicket = userPT;
                        }
                    }
                    else
                    {
                        Console.WriteLine(FileName + " File not found.");
                        logger.Error(FileName + " File not found.", "ApplyPTOnQueue");
                        // Returning here skips later queues. Queues handled earlier in the loop
                        // keep their committed settings.
                        return false;
                    }
                    // Commits the rewritten user ticket before the default ticket goes through the
                    // same sequence.
                    Queue.Commit();
                    Server.Commit();
                    // The default ticket repeats the user-ticket steps with the Default file
                    // names. A failure at any step returns false, but the user ticket committed
                    // above stays applied.
                    FileName = TempPath + @"\" + "IncomingPT_Default_" + kvp.Key + ".xml";
                    // Update NUp feature name and Papertype feature options in PT file
                    ConfigureNUpForUPDPT(FileName);
                    ConfigurePapertypeUPDPT(FileName);
                    using (System.IO.FileStream ptFileStream = new System.IO.FileStream(FileName, System.IO.FileMode.Open))
                    {
                        PrintTicket defaultPT = new PrintTicket(ptFileStream);
                        // The merge base is the queue's current default ticket, so settings absent
                        // from the cached file keep the queue's values.
                        ValidationResult result = Queue.MergeAndValidatePrintTicket(Queue.DefaultPrintTicket, defaultPT);
                        Queue.DefaultPrintTicket = result.ValidatedPrintTicket;
                    }
                    Queue.Commit();
                    Server.Commit();
                    // Save the merged print ticket to file
                    PrintTicket ptDefault = Queue.DefaultPrintTicket;
                    FilePathAfterPTChange = TempPath + @"\" + "IncomingPT_Default_New_" + kvp.Key + ".xml";
                    using (System.IO.FileStream ptFileStream = new System.IO.FileStream(FilePathAfterPTChange, System.IO.FileMode.Create))
                    {
                        ptDefault.SaveTo(ptFileStream);
                    }
                    // The existence check and the mapping follow the same pattern as the
                    // user-ticket branch above.
                    if (File.Exists(FileName))
                    {
                        Dictionary<string, string> dictFeatureValues = ParseAndFillJson(Path.Combine(".", "FeatureList.json"), FileName);
                        MigrateFeaturesAndOptions(FilePathAfterPTChange, dictFeatureValues);
                        using (System.IO.FileStream ptFileStream = new System.IO.FileStream(FilePathAfterPTChange, System.IO.FileMode.Open))
                        {
                            PrintTicket defaultPT = new PrintTicket(ptFileStream);
                            // As with the user ticket, the rewritten default ticket is applied
                            // without validation and saved by the commits below.
                            Queue.DefaultPrintTicket = defaultPT;
                        }
                    }
                    else
                    {
                        Console.WriteLine(FileName + " File not found.");
                        logger.Error(FileName + " File not found.", "ApplyPTOnQueue");
                        return false;
                    }
                    // Commits the default ticket on both the queue and the server before the loop
                    // moves to the next queue.
                    Queue.Commit();
                    Server.Commit();
                }
                #endregion

            }
            catch(Exception e)
            {
                Console.WriteLine("Error setting print settings");
                logger.Error("Error setting print settings", "ApplyPTOnQueue");
                return false;
            }           

            return true;

        }

        // Merge and validate print ticket on system print queue over a single print queue
        public bool ApplyPTOnQueue(string QueueName)
        {
            // Uses only the cached Default file, whose validated result becomes both the default
            // and the user ticket. TempPath must already be set on this instance, because this
            // overload does not rebuild it.
            try
            {
                string FileName = TempPath + @"\" + "IncomingPT_Default_" + QueueName + ".xml";
                string userPT = TempPath + @"\" + "IncomingPT_User_" + QueueName + ".xml";
                using PrintServer Server = new PrintServer();
                using PrintQueue Queue = new PrintQueue(Server, QueueName, PrintSystemDesiredAccess.AdministratePrinter);
                logger.Info("Merge and Validate Default Print Ticket.", "ApplyPTOnQueue");
                using (System.IO.FileStream ptFileStream = new System.IO.FileStream(FileName, System.IO.FileMode.Open))
                {
                    PrintTicket defaultPT = new PrintTicket(ptFileStream);
                    ValidationResult result = Queue.MergeAndValidatePrintTicket(Queue.DefaultPrintTicket, defaultPT);
                    Queue.DefaultPrintTicket = result.ValidatedPrintTicket;
                    // The same validated ticket object is assigned to both properties, so the
                    // queue's previous user settings are replaced by the default ones.
                    Queue.UserPrintTicket = result.ValidatedPrintTicket;
                }
                Queue.Commit();
                Server.Commit();
            }
            catch (Exception e)
            {
                Console.WriteLine("Error setting print settings");
                logger.Error("Error setting print settings", "ApplyPTOnQueue");
                return false;
            }

            return true;

        }


        /// <summary>
        /// Builds a map from outgoing feature name to outgoing option name. For each Feature in the
        /// incoming ticket file, it looks up the feature in the JSON and keeps the option entry
        /// whose key equals that feature's first Option name. Any failure returns whatever was
        /// collected so far, possibly an empty map, and never null.
        /// </summary>
        public Dictionary<string, string> ParseAndFillJson(string jsonpath, string defaultpt)
        {
            Dictionary<string, string> FeatureDictionary = new Dictionary<string, string>();
            try
            {
                XNamespace nsps = @"http://schemas.microsoft.com/windows/2003/08/printing/printschemaframework";
                string JsonContent = File.ReadAllText(jsonpath);
                var obj = JsonConvert.DeserializeObject<Dictionary<string, object>>(JsonContent);
                // Only the value of the first top-level JSON property is used. It is turned back
                // into text and parsed again as a map from incoming feature name to an array.
                var jsonFeatureList = JsonConvert.DeserializeObject<Dictionary<string, object>>(obj.ElementAt(0).Value.ToString());
                // Load the defaultPT to iterate the list of features present in the incoming print ticket
                XElement el = XElement.Load(defaultpt);
                IEnumerable<XElement> results = el.Descendants(nsps + "Feature");
                foreach (XElement IncomingUserPT in results)
                {
                    try
                    {
                        // Only the first Option of each incoming feature is matched. A feature
                        // with no Option or no name throws, and the empty catch skips just that
                        // feature.
                        XElement IncomingUserPTOption = IncomingUserPT.Descendants(nsps + "Option").First();
                        string IncomingFeatureName = IncomingUserPT.Attribute("name").Value;
                        // The array is expected to hold the outgoing feature name first, followed
                        // by objects mapping incoming option names to outgoing ones. For example,
                        // with ["b:Out", {"a:X": "b:Y"}] under key "a:In", an incoming a:In whose
                        // first option is a:X adds "b:Out" → "b:Y".
                        jsonFeatureList.TryGetValue(IncomingFeatureName, out object outFeatureArray);
                        if (outFeatureArray == null)
                            continue;

                        // A value that is not an array makes this cast throw, and that feature is
                        // skipped.
                        JArray OutFeaturePTArray = (JArray)outFeatureArray;
                        foreach (JObject FeatureOptions in OutFeaturePTArray.Children<JObject>())
                        {
                            foreach (JProperty property in FeatureOptions.Properties())
                            {
                                String outFeatureName = property.Name;
                                if (outFeatureName.Equals(IncomingUserPTOption.Attribute("name").Value))
                                {
                                    string name = (string)property.Value;
                                    // The key is the array's first element, so every match within
                                    // one feature writes to the same key. A second match throws on
                                    // the duplicate key and the catch stops that feature, which
                                    // means the first mapping wins.
                                    FeatureDictionary.Add(OutFeaturePTArray.ElementAt(0).ToString(), name);
                                }
                            }
                        }
                    }
                    catch (Exception E)
                    {

                    }
                }
            }
            catch (Exception e)
            {

            }
            return FeatureDictionary;

        }

        // Update feature for matching options names in OUT PT with "Option name" in In PT
        public void MigrateFeaturesAndOptions(string PT, Dictionary<string, string> featuredict)
        {
            XNamespace nsps = @"http://schemas.microsoft.com/windows/2003/08/printing/printschemaframework";
            // Not wrapped in try: load and save errors and features without a name throw to the
            // caller, and in ApplyPTOnQueue they end in its catch and a false return.
            XElement el = XElement.Load(PT);
            IEnumerable<XElement> results = el.Descendants(nsps + "Feature");
            foreach (XElement OutUserPT in results)
            {
                string FeatureValue = null;
                // Descendants also returns nested Features, so a nested feature whose name is in
                // the map is rewritten too.
                featuredict.TryGetValue(OutUserPT.Attribute("name").Value, out FeatureValue);
                if (FeatureValue != null)
                {
                    // Only the first Option under a matched feature is renamed. First throws if
                    // that feature has none.
                    XElement OutUserPTOption = OutUserPT.Descendants(nsps + "Option").First();
                    OutUserPTOption.Attribute("name").SetValue(FeatureValue);
                }
            }
            // The file is saved even when no feature matched, which rewrites it in LINQ to XML's
            // serialized form.
            el.Save(PT);
        }
    }
}
