/*
 * Reads a print queue's preconfigured driver settings from the registry and turns them into
 * Feature entries with a current option, a feature type and a lock flag. FindAllPreConfigFeatures
 * first loads the lock list, then passes the DevModeItems, OptItems and Physical value names to
 * FillPreConfigFeatures. That method maps each registry name and value through
 * UPDTOChallisMapper.UPDFeatureMap and appends the results to PreConfigFeatures. The list is never
 * cleared, so calls for several queues append to the same list.
 */
using IXVEVO.Driver.Tools.PowershellCmdProcessor;
using IXVEVO.Driver.Tools.PrinterSettings;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXVEVO.Driver.Tools.PrintQueueAttributes
{
    internal class PreConfigSettings
    {
        public List<Feature> PreConfigFeatures { get; set; }
        /// <summary>
        /// Value names under the queue's DMCLockData\Printing key; null when the key has no values
        /// or cannot be read, and then no feature is locked.
        /// </summary>
        private  string[] LockItems = null;
        public IRegistryWrapper RegistryWrapper;

        public PreConfigSettings()
        {
            PreConfigFeatures = new List<Feature>();
            RegistryWrapper = new RegistryWrapper();
        }


      

        public void FindAllPreConfigFeatures(String QueueName)
        {
            logger.Info("Getting all items from Lock,physical,DevMode,Opt items from registry."
               , nameof(FindAllPreConfigFeatures), 22);
            string PhysicalItemPath = @"SYSTEM\CurrentControlSet\Control\Print\Printers\" + QueueName + @"\DMCDriverData\Physical";
            string DevModePath = @"SYSTEM\CurrentControlSet\Control\Print\Printers\" + QueueName + @"\DMCDriverData\Printing\DevModeItems";
            string OptItemPath = @"SYSTEM\CurrentControlSet\Control\Print\Printers\" + QueueName + @"\DMCDriverData\Printing\OptItems";
            string LockItemPath= @"SYSTEM\CurrentControlSet\Control\Print\Printers\" + QueueName + @"\DMCLockData\Printing";
            // Lock items are loaded before any feature list is filled, because
            // FillPreConfigFeatures reads LockItems to set IsLocked.
            LockItems = RegistryWrapper.GetValueNames(Registry.LocalMachine, LockItemPath);

            string[] DevModeItems = RegistryWrapper.GetValueNames(Registry.LocalMachine, DevModePath);
            if(DevModeItems != null)
            {
                // DevModeItems and OptItems both produce "printing" features, and Physical items
                // produce "physical" features.
                FillPreConfigFeatures(DevModeItems, DevModePath, "printing");
            }
           
            string[] OptItems = RegistryWrapper.GetValueNames(Registry.LocalMachine, OptItemPath);
            if (OptItems != null)
            {
                FillPreConfigFeatures(OptItems, OptItemPath, "printing");
            }

            string[] PhysicalItems = RegistryWrapper.GetValueNames(Registry.LocalMachine, PhysicalItemPath);
            if (PhysicalItems != null)
            {
                FillPreConfigFeatures(PhysicalItems, PhysicalItemPath, "physical");
            }

        }


        /// <summary>
        /// Adds one Feature per registry value whose name is in UPDFeatureMap and whose value has a
        /// mapped option, plus a few companion features.
        /// </summary>
        private  void FillPreConfigFeatures(string[] Items, string ItemsPath, string FeatureType = "printing")
        {

            foreach (string item in Items)
            {
                // Empty value names, such as a key's default value, are skipped.
                if (!(String.IsNullOrEmpty(item)))
                {

                
                logger.Info("Fill Feature List with Feature: " + item, nameof(FillPreConfigFeatures), 52);
                UPDTOChallisMapper.FeatureAndOption MapValue;
                Feature feature = new Feature();
                try
                {
                    string ItemRegValue = RegistryWrapper.GetStringValue(Registry.LocalMachine, ItemsPath, item);
                    // Names missing from UPDFeatureMap produce no feature.
                    if (UPDTOChallisMapper.UPDFeatureMap.TryGetValue(item, out MapValue))
                    {
                        string MappedOptionValue = null;
                        
                        

                        // PIN keeps the raw registry value as its option and is never locked,
                        // because its value cannot go through OptionMap.
                        if (item.Equals("PIN"))
                        {
                            feature.FeatureName = MapValue.FeatureName;
                            feature.CurrentOption = ItemRegValue;
                            feature.FeatureType = FeatureType;
                            feature.IsLocked = 0;
                                PreConfigFeatures.Add(feature);
                        }else if (MapValue.OptionMap.TryGetValue(ItemRegValue, out MappedOptionValue)){


                            // Reached only when the registry value is found in OptionMap; an
                            // unmapped value drops the feature.
                            feature.FeatureName = MapValue.FeatureName;
                            feature.CurrentOption = MappedOptionValue;
                            feature.FeatureType = FeatureType;
                            feature.IsLocked = 0;
                            // A mapped JobRetention value also adds an unlocked physical
                            // SecurePrint feature set to Installed.
                            if (item.Equals("JobRetention"))
                            {
                                var secureFeature = new Feature();
                                secureFeature.FeatureName = "SecurePrint";
                                secureFeature.CurrentOption = "Installed";
                                secureFeature.FeatureType = "physical";
                                secureFeature.IsLocked = 0;
                                PreConfigFeatures.Add(secureFeature);
                            }
                                    if (LockItems != null)
                        {
                            // Example: Duplex with value "FALSE" and "Duplex" in LockItems gives a
                            // locked feature plus a physical DuplexUnit feature set to Installed;
                            // Duplex with "TRUE" goes to the last branch instead.
                            if (item.Equals("DuplexEdge", StringComparison.OrdinalIgnoreCase) ||
                              (item.Equals("Duplex", StringComparison.OrdinalIgnoreCase) && ItemRegValue.Equals("FALSE")))
                            {
                                if (LockItems.Contains("Duplex"))
                                {
                                    feature.IsLocked = 1;
                                        var duplexunit = new Feature();
                                        duplexunit.FeatureName = "DuplexUnit";
                                        duplexunit.CurrentOption = "Installed";
                                        duplexunit.FeatureType = "physical";
                                        duplexunit.IsLocked = 0;
                                        PreConfigFeatures.Add(duplexunit);
                                    }
                            }
                            else if (item.Equals("JobAuthentication") || item.Equals("SecurePrinting"))
                            {
                                    // These two features are locked by the JobRetentionModeChoice
                                    // lock entry, not by an entry of their own name.
                                    if (LockItems.Contains("JobRetentionModeChoice"))
                                    {
                                        feature.IsLocked = 1;
                                    }
                            }
                            else
                            {
                                // Any other feature is locked only when a lock value has exactly
                                // the same name.
                                if (LockItems.Contains(item))
                                {
                                    feature.IsLocked = 1;
                                }
                            }

                        }
                        // The main feature is appended after any companion feature added above.
                        PreConfigFeatures.Add(feature);
                        }
                    } 

                }
                catch (Exception e)
                {
                    // The catch sits inside the loop, so a failure on one value skips only that
                    // value.
                    logger.Fatal("Exception Message: ", e, nameof(FillPreConfigFeatures), 127);
                    
                }
            }

            }
            

            
        }

    }


   
}
