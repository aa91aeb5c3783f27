/*
 * Stores per-queue printer data as XML files in the running assembly's directory. QueueAttrib.xml
 * holds flat name/value attribute pairs for each queue, and PreConfig.xml holds a list of Feature
 * records for each queue. Each public method first calls SetXMLPath to fill both file-path
 * properties. It then either loads a file into nested dictionaries or builds an XElement tree and
 * overwrites the file. Both files use a root element with QueueName children, each identified by a
 * Value attribute. Writing queue attributes takes its data from FindQAttributes.PrinterDict rather
 * than a parameter, and adds each port's host name read from the registry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using IXVEVO.Driver.Tools.PowershellCmdProcessor;
using Microsoft.Win32;
using System.Linq;
using System.Reflection;
using IXVEVO.Driver.Tools.PrinterSettings;

namespace IXVEVO.Driver.Tools.PrintQueueAttributes
{
    /// <summary>
    /// Reads and writes to the XML files.
    /// </summary>
    public class XMLHelper
    {
        /// <summary>
        /// Created in the constructor and used only to read a port's HostName while writing queue
        /// attributes.
        /// </summary>
        RegistryWrapper RegistryWrapper;
        /// <summary>
        /// QueueAttrib.xml file path
        /// </summary>
        private string FileName { get; set; }

        /// <summary>
        /// PreConfig.xml file path
        /// </summary>
        private string PreConfigFileName { get; set; }

        /// <summary>
        /// XMLHelper - default constructor.
        /// </summary>
        public XMLHelper()
        {
            RegistryWrapper = new RegistryWrapper();
        }

        /// <summary>
        /// FindQAttributesFromXML - finds and reads the QueueAttrib.xml file. Reads the Queue Attributes from the file and stores it in a dictionary.
        /// </summary>
        /// <returns>Dictionary qeuue name , queue attributes in the xml file.</returns>
        public Dictionary<string, Dictionary<string, string>> FindQAttributesFromXML()
        {
            logger.Info("Creating the Print Dictionary from the QAttributes.xml file", "FindQAttributesFromXML");
            Dictionary<string, Dictionary<string, string>> QueueWithAttributes = new Dictionary<string, Dictionary<string, string>>();

            // If the path cannot be set, the method returns an empty dictionary, while a missing
            // file or a load error returns null, so callers can tell the cases apart.
            if (SetXMLPath())
            {
                // Check for the file.
                if (File.Exists(FileName))
                {
                    // load the file.
                    try
                    {
                        XDocument document = XDocument.Load(FileName);
                        // Each child of the root is one queue, and its Value attribute becomes the
                        // dictionary key.
                        var queues = document.Root.Elements();

                        // Reading the XML file and loading it to the Dictionary.
                        foreach (XElement queue in queues)
                        {
                            // Child element names become attribute keys. Two children with the
                            // same local name make ToDictionary throw, which the catch below turns
                            // into a null result.
                            Dictionary<string, string> attributes = queue.Elements().ToDictionary(el => el.Name.LocalName, el => el.Value);
                            // Dictionary.Add throws on a repeated queue name, so duplicate queues
                            // in the file also end in a null return.
                            QueueWithAttributes.Add(queue.Attribute("Value").Value, attributes);
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Error creating dictionary from QueueAttrib.xml", ex.Message);
                        logger.Error("Error creating dictionary from QueueAttrib.xml", ex.Message);
                        return null;
                    }
                }
                else
                {
                    Console.WriteLine("QueueAttrib.xml file missing.");
                    logger.Error("QueueAttrib.xml file missing.", "FindQAttributesFromXML");
                    return null;
                }
            }

            return QueueWithAttributes;
        }

        /// <summary>
        /// WriteQAttributesToXML - Write the Queue Attributes in the xml file from the dictionary.
        /// </summary>
        /// <returns>bool - Success or failure</returns>
        public bool WriteQAttributesToXML()
        {
            logger.Info("Writing Queue Attributes to QAttributes.xml file.", "WriteQAttributesToXML");
            if (SetXMLPath())
            {
                try
                {
                    XElement xelement = new XElement("QueueAttributes");


                    // Make an XML structure based on the Queue attributes.
                    foreach (var queueEntry in FindQAttributes.PrinterDict)
                    {
                        xelement.Add(new XElement("QueueName", new XAttribute("Value", queueEntry.Key)));
                        // Looks up the element just added by its Value. Keys in a dictionary are
                        // unique, so the match is the new element.
                        var queueElement = xelement.Elements("QueueName").Where(queue => queue.Attribute("Value").Value == queueEntry.Key).First();

                        //Add the attributes of every queue to the structure.
                        string portName = string.Empty;
                        // If PortName is absent, portName becomes null and the concatenation below
                        // yields only the Ports key path.
                        queueEntry.Value.TryGetValue("PortName", out portName);
                        string hostNameregPath = @"SYSTEM\ControlSet001\Control\Print\Monitors\Standard TCP/IP Port\Ports\" + portName;
                        // The HostName of the Standard TCP/IP port entry supplies the address
                        // written as PortAddress.
                        string IPAddress = this.RegistryWrapper.GetStringValue(Registry.LocalMachine, hostNameregPath, "HostName");
                        // Adds the address into the queue's own attribute collection, so it is
                        // written with the other attributes. Add throws if that collection already
                        // has a PortAddress key, and the catch then makes the method return false.
                        queueEntry.Value.Add("PortAddress", IPAddress);
                        foreach (var attribute in queueEntry.Value)
                        {
                            // Each attribute key is used directly as an element name, so keys must
                            // be valid XML names or XElement throws.
                            queueElement.Add(new XElement(attribute.Key, attribute.Value));
                        }
                    }

                    string xmlstring = xelement.ToString();

                    // Saves the XML structure to the file.
                    using (TextWriter textwriter = new StreamWriter(FileName))
                    {
                        textwriter.Write(xmlstring);
                        textwriter.Flush();
                        textwriter.Close();
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error in writing QAttributes to XML file.");
                    logger.Fatal("Error in writing QAttributes to XML file.", ex.Message);
                }
            }
            return false;
        }

        /// <summary>
        /// FindPreConfigFeaturesFromXML - finds and reads the PreConfig.xml file
        /// </summary>
        /// <returns>A Dictionary of 'Queue name' and its feature details</returns>
        public Dictionary<string, List<Feature>> FindPreConfigFeaturesFromXML()
        {
            logger.Info("Creating the QueuePreConfigFeatures Dictionary from the PreConfig.xml file", "FindPreConfigFeaturesFromXML");
            Dictionary<string, List<Feature>> QueuePreConfigFeatures = new Dictionary<string, List<Feature>>();

            // Unlike the queue-attribute reader, a missing file or a read error leaves the
            // dictionary empty or partly filled, and the result is never null.
            if (SetXMLPath())
            {
                if (File.Exists(PreConfigFileName))
                {
                    try
                    {
                        XDocument document = XDocument.Load(PreConfigFileName);
                        var queues = document.Root.Elements();

                        // Reading the XML file and loading it to the Dictionary.
                        foreach (XElement queue in queues)
                        {
                            List<Feature> features = new List<Feature>();

                            //get feature names
                            var featureElements = queue.Elements();
                            foreach (XElement eachFeature in featureElements)
                            {
                                Feature feature = new Feature();
                                feature.FeatureName = eachFeature.Attribute("Value").Value;
                                // First throws if a feature lacks a CurrentOption, FeatureType or
                                // IsLocked child. The catch then stops reading, and queues already
                                // added stay in the result.
                                feature.CurrentOption = eachFeature.Elements("CurrentOption").First().Value;
                                feature.FeatureType = eachFeature.Elements("FeatureType").First().Value;
                                // IsLocked must be an integer string, such as the "1" produced
                                // when a Feature with IsLocked 1 is written at the IsLocked write
                                // below. Any other text makes int.Parse throw.
                                feature.IsLocked = int.Parse(eachFeature.Elements("IsLocked").First().Value);
                                features.Add(feature);
                            }

                            // A repeated queue name makes Add throw. The catch then ends the loop
                            // and keeps the earlier queues.
                            QueuePreConfigFeatures.Add(queue.Attribute("Value").Value, features);
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Error getting Pre-Config details from PreConfig.xml", ex.Message);
                        logger.Error("Error getting Pre-Config details from PreConfig.xml", ex.Message);
                    }
                }
            }
            return QueuePreConfigFeatures;
        }


        /// <summary>
        /// WritePreConfigFeaturesToXML - Writes into PreConfig.xml file
        /// </summary>
        /// <param name="QueuePreConfigFeatures">Dictionary of queue name and its features</param>
        /// <returns>bool - pass or fail</returns>
        public bool WritePreConfigFeaturesToXML(Dictionary<string, List<Feature>> QueuePreConfigFeatures)
        {
            logger.Info("Writing Pre-Config features for each queue to PreConfig.xml file.", "WritePreConfigFeaturesToXML");
            if (SetXMLPath())
            {
                try
                {
                    XElement xelement = new XElement("PreConfigFeatures");
                    // Make an XML structure based on the queue's preconfig features.
                    foreach (var queueEntry in QueuePreConfigFeatures)
                    {
                        xelement.Add(new XElement("QueueName", new XAttribute("Value", queueEntry.Key)));
                        // The queue element is found again by its Value so that feature elements
                        // can be nested under it.
                        var queueElement = xelement.Elements("QueueName").Where(queue => queue.Attribute("Value").Value == queueEntry.Key).First();
                        //Add the feature names of every queue to the structure.
                        foreach (var feature in queueEntry.Value)
                        {
                            queueElement.Add(new XElement("FeatureName", new XAttribute("Value", feature.FeatureName)));
                            // The feature element is located by its name and receives three
                            // children, giving the FeatureName/CurrentOption/FeatureType/IsLocked
                            // layout that FindPreConfigFeaturesFromXML reads back.
                            var eachfeature = queueElement.Elements("FeatureName").Where(queue => queue.Attribute("Value").Value == feature.FeatureName).First();
                            eachfeature.Add(new XElement("CurrentOption", feature.CurrentOption));
                            eachfeature.Add(new XElement("FeatureType", feature.FeatureType));
                            // The integer is written as its text form, which int.Parse can read
                            // back when the file is loaded.
                            eachfeature.Add(new XElement("IsLocked", feature.IsLocked));
                        }
                    }

                    string xmlstring = xelement.ToString();

                    // Saves the XML structure to the file.
                    using (TextWriter textwriter = new StreamWriter(PreConfigFileName))
                    {
                        textwriter.Write(xmlstring);
                        textwriter.Flush();
                        textwriter.Close();
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error in writing Pre-Config features to XML file.");
                    logger.Fatal("Error in writing Pre-Config features to XML file.", ex.Message);

                }
            }
            return false;
        }

        /// <summary>
        /// Recomputes both paths on every call, and each public method calls it before touching a
        /// file. Any failure reading the assembly location is logged and reported as false.
        /// </summary>
        private bool SetXMLPath()
        {
            try
            {
                string assemblyFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                FileName = assemblyFilePath + @"\QueueAttrib.xml";
                PreConfigFileName = assemblyFilePath + @"\PreConfig.xml";
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error in setting xml path.", ex.Message);
                logger.Error("Error in setting xml path.", ex.Message);
                return false;
            }

            return true;
        }
    }
}
