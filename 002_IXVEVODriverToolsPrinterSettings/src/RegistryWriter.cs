/*
 * Writes a list of Feature values under the print queue's key in HKEY_LOCAL_MACHINE, replacing any
 * existing ConfigurationData subtree. Each feature goes into a subkey named after its FeatureType,
 * as a "<name>_CurrentOption" value. A locked feature also gets a "<name>_Locked" value of 1.
 * Existence checks open keys with write access, so a lack of permission is reported like a missing
 * key.
 */
using System;
using Microsoft.Win32;
using System.Collections.Generic;

namespace IXVEVO.Driver.Tools.PrinterSettings
{
    class RegistryWriter
    {
        string RegistryPath;
        List<Feature> FeatureList;
        public RegistryWriter(List<Feature> FeatureList, string PrinterQueueName)
        {
            RegistryPath = @"SYSTEM\\CurrentControlSet\\Control\\Print\\Printers\\" + PrinterQueueName;
            this.FeatureList = FeatureList;
        }

        public void WriteToRegistry()
        {
            if (ValidateForExistence(RegistryPath))
            {
                RegistryKey baseRegistryKey = Registry.LocalMachine;
                string SubKeyPath = RegistryPath + @"\" + "ConfigurationData";
                if (ValidateForExistence(SubKeyPath))
                {
                    // Deleting the whole subtree first keeps values from earlier runs, for
                    // features no longer listed, from surviving.
                    baseRegistryKey.DeleteSubKeyTree(SubKeyPath);
                }
                foreach (Feature Feat in FeatureList)
                {
                    // The path is extended for each feature and reset afterwards, so every feature
                    // lands in ConfigurationData\<type>, for example ConfigurationData\printing.
                    // Features of the same type share one key.
                    SubKeyPath = SubKeyPath + @"\" + Feat.FeatureType;
                    using RegistryKey featureKey = baseRegistryKey.CreateSubKey(SubKeyPath);
                    // Unlocked features get no Locked value at all.
                    if (Feat.IsLocked == 1)
                    {
                        featureKey.SetValue(Feat.FeatureName + "_Locked", Feat.IsLocked);
                    }
                    featureKey.SetValue(Feat.FeatureName + "_CurrentOption", Feat.CurrentOption);
                    SubKeyPath = RegistryPath + @"\" + "ConfigurationData";
                }
                baseRegistryKey.Close();
            }
            else
            {
                Console.WriteLine("Queue does not exist");
            }
        }

        /// <summary>
        /// Returns true only if the key could be opened for writing; a failed open prints the
        /// exception message and returns false.
        /// </summary>
        private bool ValidateForExistence(string RegistryPath)
        {
            RegistryKey baseRegistryKey = Registry.LocalMachine;
            RegistryKey queueKey = null;
            try
            {
                queueKey = baseRegistryKey.OpenSubKey(RegistryPath, true);
                if (queueKey != null)
                {
                    queueKey.Close();
                    return true;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Do not have writing permissions: {0}", e.Message);
            }

            return false;
        }
    }
}
