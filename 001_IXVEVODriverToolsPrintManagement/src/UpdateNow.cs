/*
 * Reads a printer's current settings over bidirectional communication and writes them back to the
 * print queue as configuration properties. `updateConfiguration` sends a bidi query, parses the
 * XML reply, and loads an XML mapping file from the entry assembly's folder. For each feature in
 * the mapping's Gdl section, it finds the matching Schema in the reply and turns the reported
 * value into an option name. It then applies that option through a generated PowerShell command. A
 * failure in one feature is logged and the loop goes on with the next. `updatePDL` passes its
 * arguments straight to the command generator.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using IXVEVO.Driver.Tools.PowershellCmdProcessor;
namespace IXVEVO.Driver.Tools.PrintManagementLib
{
    public class UpdateNow
    {

        /// <summary>
        /// Native helper that returns the printer's bidi reply as an XML string, or null or empty
        /// when nothing comes back.
        /// </summary>
        [DllImport("BidiHelper.dll", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        internal static extern string SendBidiQuery(string printerName, string bidiQuery);

        public void updateConfiguration(string queuename)
        {
            try
            {
                // An empty query string is passed to the helper, and the whole reply is parsed
                // below.
                string outputxml = UpdateNow.SendBidiQuery(queuename, "");
                if (!string.IsNullOrEmpty(outputxml))
                {
                    XDocument bidiResponse = XDocument.Parse(outputxml);
                    // `CodeBase` is a URI, so `Uri.LocalPath` turns it into a file path whose
                    // directory holds the mapping file.
                    string path = new Uri(Assembly.GetEntryAssembly().GetName().CodeBase).LocalPath;
                    string folderPath = Path.GetDirectoryName(path);
                    string xmlpath = Path.Combine(folderPath, "HPOneDriverV4.xml");
                    XDocument doc = XDocument.Load(xmlpath);
                    // Both queries are deferred, so they run again each time they are enumerated,
                    // including inside the loop.
                    var Gdlvalues = from r in doc.Descendants("Gdl")
                                    from c in r.Descendants("Feature")
                                    select c;
                    var Gpdvalues = from r in doc.Descendants("GPD")
                                    from c in r.Descendants("Feature")
                                    select c;

                    PowerShellExecutor powerShellExecutor = new PowerShellExecutor();
                    PowerShellCommandGenerator powerShellCommandGenerator = new PowerShellCommandGenerator();

                    Console.WriteLine("Updating Printer Configuration...");
                   
                   
                    foreach (XElement feature in Gdlvalues)
                    {
                        // Declared outside the inner try so the catch can name the feature that
                        // failed.
                        String attrname = "";
                        try
                        {
                            XElement querystring = feature.Descendants("QueryString").First();
                            // Double quotes become spaces and the ends are trimmed, so a value
                            // like "X" with surrounding quotes matches a Schema name X.
                            string searchQuery = querystring.Value.Replace('"', ' ').Trim();
                            // `First` throws when no Schema has this name; the inner catch logs it
                            // and skips the feature.
                            XElement itemValue = bidiResponse.Root.Descendants("Schema").Where(item => item.Attribute("name").Value == searchQuery).First();
                            // The first child of the Schema carries the reply: its element name is
                            // the type (such as BIDI_NULL) and its text is the value.
                            var value = itemValue.Descendants().First();
                            XName name = value.Name;
                            string v = value.Value;
                            attrname = feature.Attribute("attr").Value;
                            String sAttrvalue = "";
                            logger.Info("Processing Feature " + attrname + " with Value " , "updateConfiguration");
                            
                            string Responsetype = feature.Descendants("ResponseType").First().Value.Trim();

                            // When the printer reports no data, the option comes from the GPD
                            // entry with the same attr instead of from the reply.
                            if (name.ToString().Equals("BIDI_NULL"))
                            {
                                
                                logger.Info("Recieved No data - BIDI_NULL for " + attrname, "updateConfiguration");
                                var defaultattrvalues = Gpdvalues.Where(item => item.Attribute("attr").Value == feature.Attribute("attr").Value);
                                var defaultoption = from c in defaultattrvalues.Descendants("DefaultOption")
                                                    select c;

                                // An explicit DefaultOption text is preferred; otherwise the first
                                // Option's attr value is used.
                                if (defaultoption.Any())
                                {
                                    sAttrvalue = defaultoption.First().Value;
                                }
                                else
                                {
                                    XElement option = defaultattrvalues.Descendants("Option").First();
                                    sAttrvalue = option.Attribute("attr").Value;
                                }
                             
                            }

                            else
                            {
                                // The switch uses the type declared in the mapping file, not the
                                // element name from the reply.
                                switch (Responsetype)
                                {
                                    case "BIDI_BOOL":
                                        {
                                            // The value is upper-cased to match the mapping's
                                            // format: a reply of "true" looks for BOOL(TRUE). The
                                            // option is the BidiValue's parent.
                                            string searchstr = "BOOL(" + v.ToUpper() + ")";
                                            XElement ret = feature.Descendants("BidiValue").Where(item => item.Value.Trim() == searchstr).First();
                                            XElement parent = ret.Parent;
                                            sAttrvalue = parent.Attribute("attr").Value;
                                            break;
                                        }
                                    case "BIDI_INT":
                                        {
                                            // Parsing makes the key canonical: "007" becomes
                                            // INT(7). A value that is not a number throws and is
                                            // caught for this feature.
                                            string searchstr1 = "INT(" + int.Parse(v).ToString() + ")";
                                            XElement ret = feature.Descendants("BidiValue").Where(item => item.Value.Trim() == searchstr1).First();
                                            XElement parent = ret.Parent;
                                            sAttrvalue = parent.Attribute("attr").Value;
                                            break;
                                        }
                                    case "BIDI_STRING":
                                        {
                                            string searchstr = "STRING(\"" + v + "\")";
                                            // The match ignores case, so STRING("Letter") also
                                            // matches STRING("letter").
                                            var queryvalues = feature.Descendants("BidiValue").Where(item => item.Value.Trim().ToLower() == searchstr.ToLower());
                                            if (queryvalues.Any())
                                            {
                                                XElement ret = queryvalues.First().Parent;
                                                sAttrvalue = ret.Attribute("attr").Value;
                                            }
                                            else
                                            {
                                                // With no match, the feature's first Option is used,
                                                // so an unknown string still sets a value.
                                                XElement ret2 = feature.Descendants("Option").First();
                                                sAttrvalue = ret2.Attribute("attr").Value;
                                            }
                                            break;
                                        }
                                    // For any other response type, `sAttrvalue` stays empty and
                                    // that empty value is still sent to the queue.
                                    default:
                                        {
                                            break;
                                        }
                                }

                            }
                            logger.Info("Value = " + sAttrvalue, "updateConfiguration");
                            // The prefix is added after the value is logged, so later messages and
                            // the command use the prefixed name.
                            attrname = "Config:" + attrname;
                            string command = powerShellCommandGenerator.CreateSetPropertyCommand(queuename, attrname, sAttrvalue);
                           
                            // The boolean result alone decides whether success or failure is
                            // logged; the returned objects are not read here.
                            var results = powerShellExecutor.VExecute(command, false, out Collection<PSObject> psObjects);
                            if(results )
                            {
                                logger.Info("Successfully applied" + attrname, "updateConfiguration");
                            }
                            else
                            {
                                logger.Error("Failed to apply" + attrname, "updateConfiguration");
                                
                            }
                            
                        }
                        catch (Exception e)
                        {
                            // Any exception from looking up, parsing or applying this feature ends
                            // up here, so the other features are still processed.
                            logger.Error("Failed to apply " + attrname, "updateConfiguration");
                        }
                    }
                    Console.WriteLine("Printer Configuration updated");
                }
                else
                {
                    Console.WriteLine("Failed to fetch printer configuration.");
                    logger.Error("Failed to fetch printer configuration.", "updateConfiguration");
                }


            }
            catch (Exception e)
            {
                // The console only gets a generic message; the exception text goes to the log.
                Console.WriteLine("An Error occurred please refer to log for more details");
                logger.Error("Error " + e.Message, "updateConfiguration");
            }
        }

        /// <summary>
        /// Passes the queue, PDL and force flag to the command generator with no checks of its own.
        /// </summary>
        public void updatePDL(string queuename, string pdl, bool force)
        {
            PowerShellCommandGenerator pcCommandGenerator = new PowerShellCommandGenerator();
            pcCommandGenerator.UpdatePDL(queuename, pdl, force);
        }
    }
}
