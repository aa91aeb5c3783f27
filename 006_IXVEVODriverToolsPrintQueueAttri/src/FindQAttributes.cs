/*
 * Scans the machine's print queues through PowerShell and gathers attributes for queues that use
 * one of the two IXVEVO Universal Printing drivers. Call FindQAttributesForHP after construction:
 * it runs Get-Printer, keeps queues whose driver matches, whose registry StaticMode is not 0 and
 * whose port resolves to Local or TCP, then copies selected properties of each kept queue into
 * PrinterDict. Port types come from a Get-PrinterPort call per port, and driver mode from the
 * queue's registry key. Results go to static collections, so every instance shares them and each
 * constructor call empties PrinterDict and DriverList.
 */
using IXVEVO.Driver.Tools.PowershellCmdProcessor;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Management.Automation;

namespace IXVEVO.Driver.Tools.PrintQueueAttributes
{
    public class FindQAttributes
    {
        /// <summary>
        /// Runs the Get-Printer and Get-PrinterPort commands; supplied by the caller or created by
        /// the constructor.
        /// </summary>
        private readonly IPowerShellEx objPowershell;
        /// <summary>
        /// Maps each kept queue name to its attributes, such as DriverName, PortName, PortType,
        /// Shared, ShareName, PrintProcessor, Comment and Location.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> PrinterDict;
        /// <summary>
        /// Distinct driver names of the kept queues, in the order first seen.
        /// </summary>
        public static List<string> DriverList;

        /// <summary>
        /// Queues that passed the filter in FindValidPrinterList; FillDictionary reads only these.
        /// </summary>
        private List<PSObject> ValidPrinterList = new List<PSObject>();
        private Collection<PSObject> printers = new Collection<PSObject>();
        /// <summary>
        /// Names of every queue using the PS driver, added whatever their mode or port type; unlike
        /// the other static lists, the constructor does not clear it.
        /// </summary>
        public static List<string> PSPrinterList = new List<string>();

        public FindQAttributes(IPowerShellEx pexec)
        {
            PrinterDict = new Dictionary<string, Dictionary<string, string>>();
            DriverList = new List<string>();
            // A null executor falls back to a new PowerShellExecutor, so callers can pass null to
            // get the default.
            if (pexec == null)
            {
                objPowershell = new PowerShellExecutor();
            }
            else
            {
                objPowershell = pexec;
            }
               
            
        }

        /// <summary>
        /// Returns InstallerConstants.errcodesucc only when Get-Printer succeeds and at least one
        /// queue passes the filter; otherwise returns errcodefail and PrinterDict stays empty.
        /// </summary>
        public int FindQAttributesForHP() 
        {
            logger.Info("Getting All Printer Queues", nameof(FindQAttributesForHP), 55);
            int retval = InstallerConstants.errcodefail;
            // Fills the printers collection with one PSObject per queue, which
            // FindValidPrinterList then walks.
            if (objPowershell.VExecute("Get-Printer", false, out printers))
            {
                FindValidPrinterList();
                if (ValidPrinterList.Count > 0)
                {
                    FillDictionary();
                    retval = InstallerConstants.errcodesucc;
                }
            }
         
            return retval;
        }

        private void FindValidPrinterList()
        {
            logger.Info("Getting Valid Printer List...", nameof(FindValidPrinterList), 83);
            
            try
            {
                foreach (PSObject o in printers)
                {
                    // Reads the name before walking the properties, so IsDynamicMode and
                    // PSPrinterList get the real name even if DriverName comes before Name in
                    // property order.
                    string queueName = o.Properties["Name"]?.Value?.ToString();
                    bool isOurDriver = false, isLocal = false;
                    foreach (PSPropertyInfo psItem in o.Properties)
                    {
                        if (string.Compare(psItem.Name, "Name") == 0)
                        {
                            queueName = psItem.Value.ToString();
                        }

                        if (string.Compare(psItem.Name, "DriverName")
                            == 0)
                        {
                            // Contains rather than equality, so any driver name that includes
                            // either string counts.
                            if (psItem.Value.ToString().Contains("IXVEVO Universal Printing PCL 6") ||
                                psItem.Value.ToString().Contains("IXVEVO Universal Printing PS"))
                            {
                                // A queue whose registry StaticMode is 0 counts as dynamic and is
                                // left out even though its driver matches.
                                if (!IsDynamicMode(queueName))
                                {
                                    isOurDriver = true;
                                }
                            }
                            if (psItem.Value.ToString().Contains("IXVEVO Universal Printing PS"))
                            {
                                PSPrinterList.Add(queueName);
                            }
                        }

                        if (string.Compare(psItem.Name, "PortName") == 0)
                        {
                            if (psItem.Value != null)
                            {
                                string PortType = GetPortType(psItem.Value.ToString());
                                
                                // Only "Local" and "TCP" ports set the flag; USB, WSD or an
                                // unknown port type (null) leave the queue out.
                                if (PortType != null && !PortType.Equals("USB") && !(PortType.Equals("WSD")))
                                {
                                    isLocal = true;
                                }
                            }
                        }
                    }



                    // A queue is kept only when both checks passed during the property walk.
                    if (isOurDriver && isLocal)
                    {

                        //Add Print queue properties
                        ValidPrinterList.Add(o);
                    }


                }
            }
            catch (Exception error)
            {
                // One try covers the whole loop, so an exception on one queue stops the scan and
                // keeps only the queues already added.
                Console.WriteLine("Error Finding Valid Printers.");
                logger.Fatal("Error Finding Valid Printers.", error, nameof(FindValidPrinterList), 140);
               
            }
            logger.Info("Valid Printer List Found", nameof(FindValidPrinterList), 142);
            
        }


         private void FillDictionary()
        {

            logger.Info("Storing QueueAttributes..", nameof(FillDictionary), 151);
            try
            {
                foreach (PSObject o in ValidPrinterList)
                {
                    Dictionary<string, string> PrinterPropertyDict = new Dictionary<string, string>();
                    string strPrinterName = null;
                    foreach (PSPropertyInfo psItem in o.Properties)
                    {
                        if (string.Compare(psItem.Name, "DriverName") == 0 && psItem.Value != null)
                        {
                            PrinterPropertyDict.Add(psItem.Name, psItem.Value.ToString());

                            // Several queues sharing a driver add it to DriverList once.
                            if (!DriverList.Contains(psItem.Value.ToString()))
                            {
                                //Add All printer drivers to list
                                DriverList.Add(psItem.Value.ToString());
                            }


                        }


                        if (string.Compare(psItem.Name, "Name") == 0 && psItem.Value != null)
                        {
                            strPrinterName = psItem.Value.ToString();

                        }

                        if (string.Compare(psItem.Name, "PortName") == 0 && psItem.Value != null)
                        {
                            PrinterPropertyDict.Add(psItem.Name, psItem.Value.ToString());

                            string PortType = GetPortType(psItem.Value.ToString());
                            // PortType is stored only when GetPortType recognised the port; an
                            // unknown port leaves the key out.
                            if (PortType != null)
                            {
                                PrinterPropertyDict.Add("PortType", PortType);
                            }

                        }

                        if (string.Compare(psItem.Name, "Shared") == 0 && psItem.Value != null)
                        {
                            PrinterPropertyDict.Add(psItem.Name, psItem.Value.ToString());

                        }
                        if (string.Compare(psItem.Name, "ShareName") == 0 && psItem.Value != null)
                        {
                            PrinterPropertyDict.Add(psItem.Name, psItem.Value.ToString());

                        }
                        if (string.Compare(psItem.Name, "PrintProcessor") == 0 && psItem.Value != null)
                        {
                            PrinterPropertyDict.Add(psItem.Name, psItem.Value.ToString());

                        }
                        if (string.Compare(psItem.Name, "Comment") == 0 && psItem.Value != null)
                        {
                            PrinterPropertyDict.Add(psItem.Name, psItem.Value.ToString());

                        }
                        if ((string.Compare(psItem.Name, "Location") == 0) && psItem.Value != null)
                        {
                            PrinterPropertyDict.Add(psItem.Name, psItem.Value.ToString());

                        }


                    }

                    // Dictionary.Add throws on a duplicate or null queue name; the catch below
                    // then ends processing of the remaining queues.
                    PrinterDict.Add(strPrinterName, PrinterPropertyDict);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Error Storing QueueAttributes");
                logger.Fatal("Error Storing QueueAttributes", e, nameof(FillDictionary), 221);
                

            }
            logger.Info("QueueAttributes Stored.", nameof(FillDictionary), 223);
            
        }

        
        
        private string GetPortType(string PortName)
        {
            logger.Info("Getting port type.", nameof(GetPortType), 232);
            // Doubling single quotes escapes them inside the PowerShell single-quoted literal,
            // e.g. port O'Hare becomes -Name 'O''Hare'.
            String GetPrinterPortCommand = "Get-PrinterPort -Name '" + PortName.Replace("'", "''") + "'";
            Collection<PSObject> PSObjects;
            bool retCode =
                objPowershell.VExecute(GetPrinterPortCommand, false, out PSObjects);

            if (retCode)
            {
                foreach (PSObject o in PSObjects)
                {
                    foreach (PSPropertyInfo psItem in o.Properties)
                    {
                        // Only the port's Description text decides the type; other properties are
                        // ignored.
                        if (string.Compare(psItem.Name, "Description") == 0)
                        {
                            
                            // Checks run in this order and the first match wins, so a description
                            // containing both "Local" and "TCP" yields "Local".
                            if ((psItem.Value.ToString()).Contains("Local"))
                            {
                                
                                return "Local";
                            }
                            if ((psItem.Value.ToString()).Contains("TCP"))
                            {
                                return "TCP";
                            }
                            if ((psItem.Value.ToString()).Contains("WSD"))
                            {
                                return "WSD";
                            }
                            if ((psItem.Value.ToString()).Contains("USB"))
                            {
                                return "USB";
                            }
                        }

                    }
                }
            }
            else
            {
                logger.Error("Error getting Port Type", nameof(GetPortType), 272);
            }






            // Null means the command failed or no Description contained a known keyword; callers
            // treat it as not local.
            return null;
        }

    

        private bool IsDynamicMode(string qname)
        {
            logger.Info("Enter isDynamicMode", nameof(IsDynamicMode), 277);
            
            RegistryKey regkey = null;

            try
            {
                // Opens the queue's PrinterDriverData key read-only; a missing key gives null and
                // the queue is treated as static.
                regkey = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Print\Printers\" + qname +
                @"\PrinterDriverData", false);

                if (regkey != null)
                {
                    object StaticMode = regkey.GetValue("StaticMode");
                    // Only a present StaticMode that converts to 0 means dynamic; a missing value
                    // or any other number, e.g. 1, returns false.
                    if (StaticMode != null && Convert.ToInt32(StaticMode) == 0)
                    {
                        logger.Info("This printer queue " + qname + "is Dynamic queue", nameof(IsDynamicMode), 287);
                        return true;
                    }
                }

            }
            catch(Exception)
            {
                logger.Error("Error Opening the Registry case", nameof(IsDynamicMode), 294);
                // A registry or conversion error counts as static, so the queue can still pass the
                // driver check.
                return false;
            }
            finally
            {
                // The finally block closes the key on every path, including the early returns.
                if (regkey != null)
                {
                    logger.Info("Cleaning up isDynamicMode", nameof(IsDynamicMode), 300);
                    regkey.Close();
                }
            }
            
            return false;
        }

    }
}
