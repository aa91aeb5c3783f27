/*
 * Runs print-queue configuration for a PowerShell-based tool: it edits a print ticket XML
 * document, sets and reads queue properties through commands run by objPowershell, and lists
 * printer port names. For the ticket edit, checkbox-style settings are turned into command
 * indices, BuildRangeString compacts them into a range string, and the result replaces the
 * JobCommandsRemoval feature and its ParameterInit value before the ticket is saved under the
 * queue's name. UpdatePDL may first check or force the queue's product CID and then sets the PDL.
 * A nested helper gzips strings behind a length prefix, and two layouts describe native printer
 * structures for interop.
 */
using IXVEVO.Driver.Tools.PowershellCmdProcessor;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Management.Automation;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Linq;
#pragma warning disable 1591, 1573


namespace IXVEVO.Driver.Tools.PrintManagementLib
{
    public partial class PowerShellCommandGenerator : IPowerShellCommandGenerator
    {
        /// <summary>
        /// Mutates defaultPT in place and then saves it to a per-queue file. Any exception is
        /// logged and swallowed, so a caller sees no failure except that the file is not written.
        /// </summary>
        private void ApplyJobCommandsRemovalSettings(Dictionary<string, string> jobCmdsParam, XDocument defaultPT, string PTPath, string QueueName)
        {
            // The queue name is embedded in the file name, so each queue gets its own incoming
            // ticket file.
            string incomingPTPath = PTPath + @"\IncomingPT_Default_" + QueueName + ".xml";

            try
            {
                XNamespace ns = "http://schemas.microsoft.com/windows/2003/08/printing/printschemaframework";
                XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";

                // A Feature element without a name attribute makes .Value throw, which lands in
                // the catch below and aborts the whole edit.
                XElement existingJobCommandsNode = (from item in defaultPT.Root.Descendants(ns + "Feature")
                                                    where item.Attribute("name").Value == "ns0000:JobCommandsRemoval"
                                                    select item).FirstOrDefault();

                // When the feature is absent, the method returns before anything is changed or
                // saved.
                if (existingJobCommandsNode == null)
                {
                    logger.Warn("JobCommandsRemoval feature node not found in Default Print Ticket.");
                    return;
                }

                // Build the RemoveSpecificCommands value based on selected checkboxes
                string removeCommandsValue;

                // Check if "Remove All" is selected
                if (jobCmdsParam.ContainsKey("Job Commands Removal_Job Accounting Attributes") &&
                    jobCmdsParam["Job Commands Removal_Job Accounting Attributes"].Equals("Remove All"))
                {
                    // "Remove All" takes precedence: the individual checkbox keys are not read at
                    // all in this branch.
                    removeCommandsValue = "1-9"; // Remove All
                }
                else
                {
                    // Build individual command indices based on checkbox states
                    List<string> commandIndices = new List<string>();

                    // Map checkbox keys to their corresponding command indices
                    Dictionary<string, string> checkboxToCommandMap = new Dictionary<string, string>
                    {
                        { "Job Commands Removal_Job Accounting Attributes_User Name", "1" },
                        { "Job Commands Removal_Job Accounting Attributes_Host Name", "2" },
                        { "Job Commands Removal_Job Accounting Attributes_Domain Name", "3" },
                        { "Job Commands Removal_Job Accounting Attributes_Time Stamp", "4" },
                        { "Job Commands Removal_Job Accounting Attributes_UUID", "5" },
                        { "Job Commands Removal_Job Accounting Attributes_Department Access Code", "9" }
                    };

                    // Check each checkbox and add corresponding command if checked
                    foreach (var mapping in checkboxToCommandMap)
                    {
                        // Values must equal "Remove" exactly, since the comparison is
                        // case-sensitive. Indices 6 to 8 have no checkbox, so ticking all six
                        // yields "1-5,9" rather than "1-9".
                        if (jobCmdsParam.ContainsKey(mapping.Key) &&
                            jobCmdsParam[mapping.Key].Equals("Remove"))
                        {
                            commandIndices.Add(mapping.Value);
                        }
                    }

                    // Build the range string for selected commands
                    removeCommandsValue = BuildRangeString(commandIndices);
                }

                // Only proceed if we have commands to remove
                if (!string.IsNullOrEmpty(removeCommandsValue))
                {
                    // The replacement Feature is built from scratch, so any options or children of
                    // the old feature are dropped rather than carried over.
                    XElement jobCmdsNode = new XElement(ns + "Feature",
                        new XAttribute("name", "ns0000:JobCommandsRemoval"));

                    XElement optionNode = new XElement(ns + "Option",
                        new XAttribute("name", "ns0000:RemoveSpecificCommands"));

                    XElement scoredProperty = new XElement(ns + "ScoredProperty",
                        new XAttribute("name", "ns0000:JobAcctRangeCommand"));

                    var parameterRef = new XElement(ns + "ParameterRef",
                        new XAttribute("name", "ns0000:JobAcctRangeCommandValue"));

                    scoredProperty.Add(parameterRef);
                    optionNode.Add(scoredProperty);
                    jobCmdsNode.Add(optionNode);

                    // Adding the new node after the old one before removing it keeps the feature
                    // at the same position in document order.
                    existingJobCommandsNode.AddAfterSelf(jobCmdsNode);
                    existingJobCommandsNode.Remove();

                    // Removes an existing ParameterInit with this name so that the ticket ends up
                    // with exactly one value for the parameter.
                    XElement existingParamInitNode = (from item in defaultPT.Root.Descendants(ns + "ParameterInit")
                                                      where item.Attribute("name").Value == "ns0000:JobAcctRangeCommandValue"
                                                      select item).FirstOrDefault();
                    if (existingParamInitNode != null)
                        existingParamInitNode.Remove();

                    // The last ParameterInit is looked up only after the old one is removed, so
                    // the new value cannot be anchored to a node that is no longer in the tree.
                    XElement lastParamInitNode = (from item in defaultPT.Root.Descendants(ns + "ParameterInit")
                                                  select item).LastOrDefault();

                    XElement paramInit = new XElement(ns + "ParameterInit",
                        new XAttribute("name", "ns0000:JobAcctRangeCommandValue"));

                    XElement valueElement = new XElement(ns + "Value", new XAttribute(xsi + "type", "xsd:string"));
                    valueElement.SetValue(removeCommandsValue);
                    paramInit.Add(valueElement);

                    // With no ParameterInit left, the new one is appended as the root's last
                    // child.
                    if (lastParamInitNode != null)
                        lastParamInitNode.AddAfterSelf(paramInit);
                    else
                        defaultPT.Root.Add(paramInit);

                    // Saving happens only when some command was selected. An empty selection
                    // leaves the file unwritten, although defaultPT may already hold the earlier
                    // edits.
                    defaultPT.Save(incomingPTPath);
                    logger.Info($"Successfully applied Job Commands Removal settings (RemoveSpecificCommands: {removeCommandsValue})");
                }
            }
            catch (Exception ex)
            {
                logger.Error($"Error applying Job Commands Removal settings: {ex.Message}");
            }
        }

        // Helper method to build range string from list of indices
        private string BuildRangeString(List<string> indices)
        {
            // Empty or null input gives an empty string, and the caller treats that as nothing to
            // remove.
            if (indices == null || indices.Count == 0)
                return string.Empty;

            // Convert to integers and sort them
            List<int> sortedIndices = indices.Select(int.Parse).OrderBy(x => x).ToList();

            List<string> ranges = new List<string>();
            // Indices are sorted ascending before the scan, so input order does not matter.
            // int.Parse throws on non-numeric entries.
            int rangeStart = sortedIndices[0];
            int rangeEnd = sortedIndices[0];

            // A run continues while each value is exactly one more than the previous. Example:
            // ["9","1","2","3"] sorts to 1,2,3,9 and gives "1-3,9". Duplicates break a run, so
            // [2,2] gives "2,2".
            for (int i = 1; i < sortedIndices.Count; i++)
            {
                if (sortedIndices[i] == rangeEnd + 1)
                {
                    // Continue the current range
                    rangeEnd = sortedIndices[i];
                }
                else
                {
                    // End current range and start a new one
                    ranges.Add(rangeStart == rangeEnd ? rangeStart.ToString() : $"{rangeStart}-{rangeEnd}");
                    rangeStart = sortedIndices[i];
                    rangeEnd = sortedIndices[i];
                }
            }

            // Add the final range
            ranges.Add(rangeStart == rangeEnd ? rangeStart.ToString() : $"{rangeStart}-{rangeEnd}");

            return string.Join(",", ranges);
        }

        /// <summary>
        /// Upper-cases the PDL, then either forces the matching product CID or verifies the current
        /// one, and finally sets UserDefinedPDL. A PDL missing from the table skips both CID steps
        /// and is still applied.
        /// </summary>
        public void UpdatePDL(string queuename, string pdl, bool force)
        {
            if (!String.IsNullOrWhiteSpace(queuename) && !String.IsNullOrWhiteSpace(pdl))
            {
                pdl = pdl.ToUpper(); // Convert pdl to uppercase for consistency
                Dictionary<string, string> productDict = new Dictionary<string, string>{
                    { "PCL6", "1284_CID_HPLJPDLV1" },
                    { "PS", "1284_CID_HPLJPDLV1" },
                    { "PCL3", "1284_CID_HPIJCCAV1" },
                    {"PCLMS", "1284_CID_HPLJPCLMSMV2" }
                };

                // With force, a failed CID update is only logged and the PDL is still set. A PDL
                // not in the table sets no CID.
                if (force && productDict.TryGetValue(pdl, out var cidValue))
                {
                    string cidCommand = CreateSetPropertyCommand(queuename, "Config:Product_CID", cidValue);
                    if (objPowershell.VExecute(cidCommand, false, out _))
                    {
                        logger.Info($"Successfully applied Config:Product_CID setting to {cidValue}");
                    }
                    else
                    {
                        logger.Error($"Failed to apply Config:Product_CID setting to {cidValue}");
                    }
                }

                // Without force, a mismatch stops before the PDL is set. If the read command
                // itself fails, the check is skipped and the PDL is applied anyway.
                if (!force)
                {
                    Collection<PSObject> results;
                    string cidStr = null;
                    string command;
                    command = CreateGetPropertyCommand(queuename, "Config:Product_CID");
                    if (objPowershell.VExecute(command, false, out results))
                    {
                        // cidStr ends up holding the last "Value" property seen across all
                        // results. If none is found, it stays null and counts as a mismatch for
                        // any known PDL.
                        foreach (PSObject obj in results)
                        {
                            foreach (PSPropertyInfo property in obj.Properties)
                            {
                                if (string.Compare(property.Name, "Value") == 0)
                                {
                                    cidStr = property.Value.ToString();
                                }
                            }
                        }
                        if (productDict.TryGetValue(pdl, out var expectedCidValue)
                            && cidStr != expectedCidValue)
                        {
                            Console.WriteLine("Warning: CID has a mismatch and printing may fail. Use forcepdl command to continue.");
                            return;
                        }
                    }
                }

                // The property value is the upper-cased name with a prefix, e.g. input "ps"
                // becomes "Product_PS".
                string queueCommand = CreateSetPropertyCommand(queuename, "UserDefinedPDL", "Product_" + pdl);

                if (objPowershell.VExecute(queueCommand, false, out _))
                {
                    Console.WriteLine("Successfully applied " + pdl + " setting");
                    logger.Info("Successfully applied " + pdl + " setting");
                }
                else
                {
                    Console.WriteLine("Failed to apply " + pdl + " setting");
                    logger.Error("Failed to apply " + pdl + " setting");
                }
            }
            else
            {
                logger.Error("[updatepdl]: queuename and pdl not specified");
            }
        }
        /// <summary>
        /// The consent value is sent as the Base64 form of the constant's UTF-8 bytes. A blank
        /// queue name does nothing and, unlike UpdatePDL, logs nothing.
        /// </summary>
        public void UpdateAnalytics( string queuename)
        {
            if (!String.IsNullOrWhiteSpace(queuename))
            {
                string originalAdmin = "DeclineForAll";

                string encodedAdmin = Convert.ToBase64String(Encoding.UTF8.GetBytes(originalAdmin));
                string queueCommand = CreateSetPropertyCommand(queuename, "AdminConsent", encodedAdmin);

                if (objPowershell.VExecute(queueCommand, false, out _))
                {
                    Console.WriteLine("Successfully Disabled Application Analytics");
                    logger.Info("Successfully Disabled Application Analytics");
                }
                else
                {
                    Console.WriteLine("Failed to Disable Application Analytics");
                    logger.Error("Failed to  Disable Application Analytics");
                }
            }
        }

        // Method to enumerate all printer port names
        public ObservableCollection<string> GetPrinterPortNames()
        {
            // Returns an empty collection when Get-PrinterPort fails, so callers cannot tell
            // failure from a system with no ports.
            ObservableCollection<string> portNames = new ObservableCollection<string>();

            logger.Info("Getting all Existing printer ports");

            Collection<PSObject> result;
            if (objPowershell.VExecute("Get-PrinterPort", false, out result))
            {
                foreach (PSObject pk in result)
                {
                    foreach (PSPropertyInfo member in pk.Properties)
                    {
                        // Only the Name property of each returned object is collected, in the
                        // order PowerShell returned them.
                        if (string.Compare(member.Name, "Name") == 0)
                            portNames.Add(member.Value.ToString());
                    }
                }
            }

            return portNames;
        }

        internal static class StringCompressor
        {
            /// <summary>
            /// Output layout, before Base64 encoding: 4 bytes holding the uncompressed UTF-8 byte
            /// count in BitConverter's byte order, followed by the gzip data. DecompressString
            /// relies on that prefix.
            /// </summary>
            public static string CompressString(string text)
            {
                byte[] buffer = Encoding.UTF8.GetBytes(text);

                MemoryStream ms = new MemoryStream();
                // leaveOpen is true so that ms stays usable after zip is disposed. Disposing
                // flushes the final gzip block, so the bytes must be read only after this using
                // block ends.
                using (GZipStream zip = new GZipStream(ms, CompressionMode.Compress, true))
                {
                    zip.Write(buffer, 0, buffer.Length);
                }

                ms.Position = 0;

                byte[] compressed = new byte[ms.Length];
                ms.Read(compressed, 0, compressed.Length);

                byte[] gzBuffer = new byte[compressed.Length + 4];
                Buffer.BlockCopy(compressed, 0, gzBuffer, 4, compressed.Length);
                // The prefix is the byte count, not the character count: "é" stores 2.
                Buffer.BlockCopy(BitConverter.GetBytes(buffer.Length), 0, gzBuffer, 0, 4);
                return Convert.ToBase64String(gzBuffer);
            }

            /// <summary>
            /// Reverses CompressString. Input under 4 bytes makes ToInt32 throw, and a negative
            /// prefix makes the array allocation throw.
            /// </summary>
            public static string DecompressString(string compressedText)
            {
                byte[] gzBuffer = Convert.FromBase64String(compressedText);
                using (MemoryStream ms = new MemoryStream())
                {
                    int msgLength = BitConverter.ToInt32(gzBuffer, 0);
                    ms.Write(gzBuffer, 4, gzBuffer.Length - 4);

                    // The output buffer is sized from the prefix. If the stream ends early, the
                    // remaining zero bytes decode as NUL characters in the returned string.
                    byte[] buffer = new byte[msgLength];

                    ms.Position = 0;
                    using (GZipStream zip = new GZipStream(ms, CompressionMode.Decompress))
                    {
                        int offset = 0;
                        int read;
                        // Loops because one Read on a GZipStream may return fewer bytes than
                        // requested. It stops when the buffer is full or Read returns 0.
                        while (offset < buffer.Length && (read = zip.Read(buffer, offset, buffer.Length - offset)) > 0)
                            offset += read;
                    }

                    return Encoding.UTF8.GetString(buffer);
                }
            }
        }
        /// <summary>
        /// A class rather than a struct, so it is passed by reference when marshalled. Sequential
        /// layout keeps the fields in declaration order, which must match the native order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class PRINTER_DEFAULTS
        {
            /// <summary>
            /// The data type of the printer's associated spooler file.
            /// </summary>
            public string pDatatype;
            /// <summary>
            /// Pointer to a DEVMODE structure that specifies the default device settings for printer objects.
            /// </summary>
            public IntPtr pDevMode;
            /// <summary>
            /// access right
            /// </summary>
            public int DesiredAccess;
        }
        /// <summary>
        /// The Unicode char set makes each ByValTStr SizeConst count UTF-16 characters, and the
        /// field order and sizes fix the native layout byte for byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct PORT_DATA_1
        {
            /// <summary>
            /// These constants feed the SizeConst attributes below, so changing one shifts the
            /// offsets of every later field.
            /// </summary>
            public const int MAX_PORTNAME_LEN = 64;
            public const int MAX_NETWORKNAME_LEN = 49;
            public const int MAX_NETWORKNAME2_LEN = 128;
            public const int MAX_SNMP_COMMUNITY_STR_LEN = 33;
            public const int MAX_QUEUENAME_LEN = 33;
            public const int MAX_IPADDR_STR_LEN = 16;
            public const int MAX_ADDRESS_STR_LEN = 13;
            public const int MAX_DEVICEDESCRIPTION_STR_LEN = 257;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_PORTNAME_LEN)]
            public string sztPortName;              // Name of the Port
            public int dwVersion;             // 1 for now, handle multiple versions on port upds
            public int dwProtocol;            // Raw (TCP/IP)/LPR
            public int cbSize;                   // size of this structure : for lprintf.dll in Win9x
            public int dwReserved;            // internal
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_NETWORKNAME2_LEN)]
            public string sztHostAddress;           // for TCP/IP - IP address, for LPR - host name/IP
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_SNMP_COMMUNITY_STR_LEN)]
            public string sztSNMPCommunity;         // SNMP Community string
            public int dwDoubleSpool;         // double spool (reserved/unused)
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_QUEUENAME_LEN)]
            public string sztQueue;                 // for LPR - LPD queue name on the host
            /// <summary>
            /// A fixed-length inline byte array; its SizeConst must stay as declared to keep the
            /// four following fields at their native offsets.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 514)]
            public byte[] Reserved;            // RPC internal use
            public int dwPortNumber;          // port number for raw (*TCP) protocol
            public int dwSNMPEnabled;         // TCP monitor has SNMP enabled
            public int dwSNMPDevIndex;        // device index used by v1 DLLs on SNMP
            public int dwPortMonitorMibIndex; // octet appended to port monitor MIB
        }
    }
}
