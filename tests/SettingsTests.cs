/*
 * Covers the registry wrapper's lookups and the cfg reader. The reader flattens nested features
 * and records each one's lock and section type. It also removes presets named in the cfg from the
 * shared preset list, and writes current options and lock flags under the queue's
 * ConfigurationData key.
 */
using IXVEVO.Driver.Tools.PowershellCmdProcessor;
using IXVEVO.Driver.Tools.PrinterSettings;
using Microsoft.Win32;
using System.IO;
using System.Linq;
using Xunit;

namespace Tests
{
    public class SettingsTests
    {
        const string Key = @"SYSTEM\CurrentControlSet\Control\Print\Printers\R1";

        [Fact]
        public void RegistryWrapperReadsNamesAndStringsAndGivesNullForAMissingKey()
        {
            Host.Reset();
            RegistryKey key = Registry.LocalMachine.CreateSubKey(Key + @"\DMCDriverData\Physical");
            key.SetValue("DuplexUnit", "Installed");
            key.SetValue("Trays", 3);
            var wrapper = new RegistryWrapper();
            // Key path and value name match regardless of case, and a DWORD of 3 comes back as the
            // string "3".
            Assert.Equal(new[] { "DuplexUnit", "Trays" }, wrapper.GetValueNames(Registry.LocalMachine, Key + @"\dmcdriverdata\physical").OrderBy(n => n));
            Assert.Equal("Installed", wrapper.GetStringValue(Registry.LocalMachine, Key + @"\DMCDriverData\Physical", "duplexunit"));
            Assert.Equal("3", wrapper.GetStringValue(Registry.LocalMachine, Key + @"\DMCDriverData\Physical", "Trays"));
            Assert.Null(wrapper.GetStringValue(Registry.LocalMachine, Key + @"\DMCDriverData\Physical", "Missing"));
            // A missing value and a missing key both give null rather than throwing.
            Assert.Null(wrapper.GetValueNames(Registry.LocalMachine, Key + @"\NoSuchKey"));
        }

        /// <summary>
        /// TwoUp carries a nested page-order feature while OneUp has none. The XML comment inside
        /// DuplexUnit checks that the feature name is still read as DuplexUnit.
        /// </summary>
        const string Cfg = @"<config><current>
  <printing>
    <feature lock=""TRUE"">NUpChoice<current_option>TwoUp</current_option>
      <option>OneUp</option>
      <option>TwoUp<feature>NUpPageOrderChoice<current_option>RightThenDown</current_option></feature></option>
    </feature>
    <feature>Preset<current_option>Labels</current_option><option>Labels</option></feature>
  </printing>
  <physical><feature>DuplexUnit<!-- c --><current_option>Installed</current_option></feature></physical>
</current></config>";

        [Fact]
        public void ReadsCfgIntoNestedFeaturesFiltersPresetsAndWritesTheQueueKey()
        {
            Host.Reset();
            Registry.LocalMachine.CreateSubKey(Key);
            string file = Path.Combine(Host.TempDir(), "my.cfg");
            File.WriteAllText(file, Cfg);
            // Presets is static and shared, and SetFeatures removes the cfg's preset from it, so
            // the list is copied first and put back after the check.
            var presets = FeatureMapper.Presets.ToList();
            var settings = new PreConfigurationSettings(file, "R1", true);
            Assert.True(settings.SetFeatures());
            var features = settings.GetFeatures();
            // A nested feature is named parent_child, and the order follows the cfg, with printing
            // features before physical ones.
            Assert.Equal(new[] { "NUpChoice", "NUpChoice_NUpPageOrderChoice", "Preset", "DuplexUnit" }, features.Select(f => f.FeatureName));
            Assert.Equal(1, features[0].IsLocked);
            Assert.Equal("physical", features[3].FeatureType);
            Assert.DoesNotContain("Labels", FeatureMapper.Presets);
            FeatureMapper.Presets = presets;
            RegistryKey printing = Registry.LocalMachine.OpenSubKey(Key + @"\ConfigurationData\printing");
            // Values use the flattened feature name plus a _CurrentOption or _Locked suffix, split
            // into printing and physical subkeys.
            Assert.Equal("RightThenDown", printing.GetValue("NUpChoice_NUpPageOrderChoice_CurrentOption"));
            Assert.Equal(1, printing.GetValue("NUpChoice_Locked"));
            Assert.Equal("Installed", Registry.LocalMachine.OpenSubKey(Key + @"\ConfigurationData\physical").GetValue("DuplexUnit_CurrentOption"));
        }

        [Fact]
        public void MissingOrMalformedCfgGivesFalse()
        {
            string dir = Host.TempDir();
            // A missing file and a truncated document both give false.
            Assert.False(new PreConfigurationSettings(Path.Combine(dir, "none.cfg"), "R1", false).SetFeatures());
            File.WriteAllText(Path.Combine(dir, "bad.cfg"), "<config><current>");
            Assert.False(new PreConfigurationSettings(Path.Combine(dir, "bad.cfg"), "R1", false).SetFeatures());
        }
    }
}
