using IXVEVO.Driver.Tools.PowershellCmdProcessor;
using IXVEVO.Driver.Tools.PrinterSettings;
using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Linq;
using static IXVEVO.Driver.Tools.PrintManagementLib.PowerShellCommandGenerator;

namespace IXVEVO.Driver.Tools.PrintManagementLib
{
    public partial class PowerShellCommandGenerator : IXVEVO.Driver.Tools.PowershellCmdProcessor.IPowerShellCommandGenerator
    {
        // Method to enumerate all printer port names
        public ObservableCollection<string> GetPrinterPortNames()
        {
            // A failed Get-PrinterPort leaves the collection empty, with no error returned to the
            // caller.
            ObservableCollection<string> portNames = new ObservableCollection<string>();

            logger.Info("Getting all Existing printer ports");

            Collection<PSObject> result;
            string result_to_check = "Get-PrinterPort";
            if (objPowershell.VExecute(result_to_check, false, out result))
            {
                foreach (PSObject pk in result)
                {
                    foreach (PSPropertyInfo member in pk.Properties)
                    {
                        // Only the property named exactly "Name" (case-sensitive) is collected,
                        // giving one entry per port object.
                        if (string.Compare(member.Name, "Name") == 0)
                            portNames.Add(member.Value.ToString());
                    }
                }
            }

            return portNames;
        }

        internal static class StringCompressor
        {
            public static string CompressString(string text)
            {
                byte[] buffer = Encoding.UTF8.GetBytes(text);

                MemoryStream ms = new MemoryStream();
                // The stream is left open so the disposal of the GZip writer, which flushes the
                // final compressed block and gzip trailer, can happen before the bytes are read
                // back.
                using (GZipStream zip = new GZipStream(ms, CompressionMode.Compress, true))
                {
                    zip.Write(buffer, 0, buffer.Length);
                }

                ms.Position = 0;

                byte[] compressed = new byte[ms.Length];
                ms.Read(compressed, 0, compressed.Length);

                // Output is a 4-byte length prefix followed by the gzip bytes, then Base64. The
                // prefix is the uncompressed UTF-8 byte count, not the character count. For
                // example, "abc" gives 3, stored in machine byte order (03 00 00 00 on
                // little-endian Windows).
                byte[] gzBuffer = new byte[compressed.Length + 4];
                Buffer.BlockCopy(compressed, 0, gzBuffer, 4, compressed.Length);
                Buffer.BlockCopy(BitConverter.GetBytes(buffer.Length), 0, gzBuffer, 0, 4);
                return Convert.ToBase64String(gzBuffer);
            }

            public static string DecompressString(string compressedText)
            {
                byte[] gzBuffer = Convert.FromBase64String(compressedText);
                using (MemoryStream ms = new MemoryStream())
                {
                    // The prefix written by CompressString sizes the output buffer. Input shorter
                    // than 4 bytes throws, and a negative prefix throws when the buffer is
                    // allocated.
                    int msgLength = BitConverter.ToInt32(gzBuffer, 0);
                    ms.Write(gzBuffer, 4, gzBuffer.Length - 4);

                    byte[] buffer = new byte[msgLength];

                    ms.Position = 0;
                    using (GZipStream zip = new GZipStream(ms, CompressionMode.Decompress))
                    {
                        int offset = 0;
                        int read;
                        // A single Read may return fewer bytes than asked, so the loop keeps
                        // reading until the buffer is full or the stream ends. If the stream ends
                        // early, the unfilled bytes stay zero and decode as trailing NUL
                        // characters.
                        while (offset < buffer.Length && (read = zip.Read(buffer, offset, buffer.Length - offset)) > 0)
                            offset += read;
                    }

                    return Encoding.UTF8.GetString(buffer);
                }
            }
        }
        /// <summary>
        /// This is a class rather than a struct, so marshalling passes it by reference.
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
        /// Unicode marshalling makes each ByValTStr field SizeConst UTF-16 characters including the
        /// terminator. A longer string is truncated to fit.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct PORT_DATA_1
        {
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
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 514)]
            public byte[] Reserved;            // RPC internal use
            public int dwPortNumber;          // port number for raw (*TCP) protocol
            public int dwSNMPEnabled;         // TCP monitor has SNMP enabled
            public int dwSNMPDevIndex;        // device index used by v1 DLLs on SNMP
            public int dwPortMonitorMibIndex; // octet appended to port monitor MIB
        }
    }

    public class UpdateNow
    {
        [DllImport("BidiHelper.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        internal static extern string SendBidiQuery(string printerName, string bidiQuery);

        public void updateConfiguration(string queuename)
        {
            try
            {
                var result = SendBidiQuery(queuename, "");
                if (!string.IsNullOrEmpty(result))
                {

                    // Malformed XML from the printer is caught by the outer handler, and then no
                    // feature is applied.
                    XDocument documentBidi = XDocument.Parse(result);

                    string assemblyLocation = Assembly.GetEntryAssembly().GetName().CodeBase;
                    string directoryPath = Path.GetDirectoryName(assemblyLocation);

                    XDocument doc = XDocument.Load(Path.Combine(directoryPath, "HPOneDriverV4.xml"));
                    var attrstrings = doc.Descendants("Gdl").Descendants("Feature");

                    var defaults = doc.Descendants("GPD").Descendants("Feature");

                    PowerShellExecutor executor = new PowerShellExecutor();
                    PowerShellCommandGenerator ps_cmdgen = new PowerShellCommandGenerator();
                    var schemas = documentBidi.Root.Descendants("Schema");
                    Console.WriteLine("Updating Printer Configuration...");
                    foreach (var feature in attrstrings)
                    {
                        // The name starts empty so the catch below can log even when the failure
                        // happens before the attr is read.
                        string attrstring = "";
                        // Each feature has its own try, so one bad feature never stops the rest
                        // from being applied.
                        try
                        {
                            var qs = feature.Descendants("QueryString").First();
                            var querystring = qs.Value.Replace('"', ' ').Trim();
                            // Quotes in the query string become spaces before trimming, so a
                            // quoted query matches a Schema name without quotes. Without a match,
                            // First throws and only this feature is skipped.
                            var schemaResponse = documentBidi.Root.Descendants("Schema")
                                  .Where(item => item.Attribute("name").Value == qs.Value.Replace('"', ' ').Trim()).First();
                            var child = schemaResponse.Descendants().First();
                            string responseType = child.Name.ToString();
                            string bidiValue = child.Value;

                            attrstring = feature.Attribute("attr").Value;
                            string attrvalue = "";
                            logger.Info("Processing Feature " + attrstring + " with Value ");
                            var restype = feature.Descendants("ResponseType").First().Value.Trim();
                            if (responseType.ToString().Equals("BIDI_NULL"))
                            {
                                //search in the default options to find it.
                                logger.Info("Recieved No data - BIDI_NULL for " + attrstring);

                                // A BIDI_NULL answer falls back to the GPD section for the same
                                // attr. That section's DefaultOption is used first, then its first
                                // Option.
                                var defaultFeature = defaults.Where(item => item.Attribute("attr").Value == feature.Attribute("attr").Value);
                                var defaultOption = defaultFeature.Descendants("DefaultOption").Select(item => item);
                                if (defaultOption.Any())
                                {
                                    attrvalue = defaultOption.First().Value;
                                }
                                else
                                {
                                    var firstOption = defaultFeature.Descendants("Option").First();
                                    attrvalue = firstOption.Attribute("attr").Value;
                                }


                            }
                            else
                            {
                                // The branch follows the ResponseType declared in the feature
                                // description, not the element name in the printer's answer. Only
                                // the BIDI_NULL check uses the answer's element name.
                                switch (restype)
                                {
                                    case "BIDI_BOOL":
                                        {
                                            // The device value is upper-cased, so "true" is
                                            // searched as "BOOL(TRUE)". Without a matching
                                            // BidiValue, First throws and the feature is skipped.
                                            var strbool = bidiValue.ToUpper();
                                            var searchstr = "BOOL(" + strbool + ")";
                                            var responseItem1 = feature.Descendants("BidiValue").Where(item => item.Value.Trim() == searchstr).First();
                                            var optionParent = responseItem1.Parent;
                                            attrvalue = optionParent.Attribute("attr").Value;

                                            break;
                                        }
                                    case "BIDI_INT":
                                        {
                                            // Parsing normalises the number, so "007" is searched
                                            // as "INT(7)". A non-numeric answer throws and the
                                            // feature is skipped through the catch below.
                                            var strint = int.Parse(bidiValue);
                                            var searchstr = "INT(" + strint.ToString() + ")";
                                            var responseItem2 = feature.Descendants("BidiValue").Where(item => item.Value.Trim() == searchstr).First();
                                            var optionParent = responseItem2.Parent;
                                            attrvalue = optionParent.Attribute("attr").Value;
                                            break;
                                        }
                                    case "BIDI_STRING":
                                        {
                                            var strstring = bidiValue;
                                            var searchstr = "STRING(\"" + strstring + "\")";
                                            // String answers match case-insensitively. When
                                            // nothing matches, the feature's first Option is used
                                            // instead of skipping the feature.
                                            var responseitems = feature.Descendants("BidiValue").Where(item => item.Value.Trim().ToLower() == searchstr.ToLower());
                                            if (responseitems.Any())
                                            {
                                                var responseItem3 = responseitems.First();
                                                var optionParent = responseItem3.Parent;
                                                attrvalue = optionParent.Attribute("attr").Value;

                                                break;
                                            }
                                            else
                                            {
                                                //if none of the values match consider the first option.
                                                var firstOption = feature.Descendants("Option").First();
                                                attrvalue = firstOption.Attribute("attr").Value;
                                                break;
                                            }

                                        }
                                    // An unlisted response type leaves attrvalue empty, and the
                                    // set command below is still sent with an empty value.
                                    default:
                                        {
                                            break;
                                        }
                                }
                            }
                            logger.Info("Value = " + attrvalue);
                            // The prefix is added only after the lookups, because the XML
                            // attributes hold the bare name.
                            attrstring = "Config:" + attrstring;
                            string cmd = ps_cmdgen.CreateSetPropertyCommand(queuename, attrstring, attrvalue);
                            Collection<PSObject> result_to_check;
                            if (executor.VExecute(cmd, false, out result_to_check))
                            {
                                logger.Info("Successfully applied" + attrstring);
                            }
                            else
                            {
                                logger.Error("Failed to apply" + attrstring);
                            }

                        }
                        catch (Exception)
                        {
                            logger.Error("Failed to apply " + attrstring);
                        }
                    }
                    Console.WriteLine("Printer Configuration updated");
                }
                else
                {
                    Console.WriteLine("Failed to fetch printer configuration.");
                    logger.Error("Failed to fetch printer configuration.");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("An Error occurred please refer to log for more details");
                logger.Error("Error " + e.Message);
            }
        }

        /// <summary>
        /// A new generator is created for each call, and the call only forwards its arguments.
        /// </summary>
        public void updatePDL(string queuename, string pdl, bool force)
        {
            PowerShellCommandGenerator ps_cmdgen = new PowerShellCommandGenerator();
            ps_cmdgen.UpdatePDL(queuename, pdl, force);
        }
    }

}
