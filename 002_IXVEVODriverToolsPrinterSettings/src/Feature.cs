/*
 * Holds one setting read from a configuration XML element: its selected option, its name, its
 * group (FeatureType) and a 0/1 lock flag. The element-based constructor reads the selected option
 * from an "option" child for the "Image Path" and "Image Name" features, and from "current_option"
 * for every other feature.
 */
using System;
using System.Xml.Linq;

namespace IXVEVO.Driver.Tools.PrinterSettings
{
    public class Feature
    {
        public String CurrentOption;
        public String FeatureName;
        public int IsLocked;
        public String FeatureType;
        public Feature()
        {

        }
        public Feature(XElement FeatureElement, string FeatureName, string FeatureType)
        {
            // The element's own first-node text only decides where the option is read from; the
            // stored name comes from the parameter, which callers may prefix with parent names.
            string featureName = FeatureElement.FirstNode.ToString().Trim();
            if (featureName.Equals("Image Path") || featureName.Equals("Image Name"))
            {
                CurrentOption = FeatureElement.Element("option").Value;
            }
            else
            {
                CurrentOption = FeatureElement.Element("current_option").Value;
            }

            this.FeatureName = FeatureName;
            this.FeatureType = FeatureType;
            // The flag is 1 only when the lock attribute reads TRUE in any letter case; a missing
            // attribute or any other value gives 0.
            if (FeatureElement.Attribute("lock") != null)
                IsLocked =  FeatureElement.Attribute("lock").Value.Equals("TRUE",StringComparison.OrdinalIgnoreCase)? 1 : 0;
            else
                IsLocked = 0;
        }
    }
}
