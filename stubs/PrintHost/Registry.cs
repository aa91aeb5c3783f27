// Stand-in for Microsoft.Win32.Registry / RegistryKey: keys are folders under
// $PRINTHOST_ROOT/registry/<HIVE>/, names lower-cased, values in values.json (String and DWord).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Printing;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Microsoft.Win32
{
    /// <summary>
    /// Every call reopens the folder and file, so a key object holds only a hive and path and sees
    /// writes made through any other key.
    /// </summary>
    public static class Registry
    {
        public static readonly RegistryKey LocalMachine = new RegistryKey("HKEY_LOCAL_MACHINE", "");
        public static readonly RegistryKey CurrentUser = new RegistryKey("HKEY_CURRENT_USER", "");
    }

    public sealed class RegistryKey : IDisposable
    {
        private readonly string hive;
        private readonly string path;

        internal RegistryKey(string hive, string path)
        {
            this.hive = hive;
            this.path = path;
        }

        public string Name => path.Length == 0 ? hive : hive + "\\" + path;

        private string Folder => Path.Combine(new[] { HostState.Root, "registry", hive }.Concat(Split(path)).ToArray());

        private string ValuesFile => Path.Combine(Folder, "values.json");

        private static IEnumerable<string> Split(string name) =>
            (name ?? "").Split('\\', StringSplitOptions.RemoveEmptyEntries).Select(n => n.ToLowerInvariant());

        private RegistryKey Child(string name) =>
            new RegistryKey(hive, string.Join("\\", Split(path).Concat(Split(name))));

        public RegistryKey OpenSubKey(string name) => OpenSubKey(name, false);

        /// <summary>
        /// writable is ignored here, so SetValue works on a key opened read-only, where Win32
        /// RegistryKey throws UnauthorizedAccessException.
        /// </summary>
        public RegistryKey OpenSubKey(string name, bool writable)
        {
            RegistryKey key = Child(name);
            return Directory.Exists(key.Folder) ? key : null;
        }

        public RegistryKey CreateSubKey(string name)
        {
            RegistryKey key = Child(name);
            Directory.CreateDirectory(key.Folder);
            return key;
        }

        public void DeleteSubKeyTree(string name)
        {
            RegistryKey key = Child(name);
            if (!Directory.Exists(key.Folder))
                throw new ArgumentException("Cannot delete a subkey tree because the subkey does not exist.");
            Directory.Delete(key.Folder, true);
        }

        /// <summary>
        /// Names come back lower-cased, unlike the Windows registry, which keeps a key's case.
        /// </summary>
        public string[] GetSubKeyNames() =>
            Directory.GetDirectories(Folder).Select(Path.GetFileName).ToArray();

        private JsonObject Load() =>
            File.Exists(ValuesFile) ? (JsonNode.Parse(File.ReadAllText(ValuesFile)) as JsonObject ?? new JsonObject()) : new JsonObject();

        private static string Find(JsonObject values, string name) =>
            values.Select(kv => kv.Key).FirstOrDefault(k => string.Equals(k, name ?? "", StringComparison.OrdinalIgnoreCase));

        public string[] GetValueNames() => Load().Select(kv => kv.Key).ToArray();

        public object GetValue(string name)
        {
            JsonObject values = Load();
            string key = Find(values, name);
            if (key == null || values[key] == null)
                return null;
            JsonValue value = values[key].AsValue();
            return value.GetValueKind() == JsonValueKind.Number ? value.GetValue<int>() : value.GetValue<string>();
        }

        public void SetValue(string name, object value)
        {
            Directory.CreateDirectory(Folder);
            JsonObject values = Load();
            string key = Find(values, name);
            if (key != null)
                values.Remove(key);
            values[name ?? ""] = value is int i ? JsonValue.Create(i) : JsonValue.Create(value?.ToString());
            File.WriteAllText(ValuesFile, values.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
        }

        public void Close() { }

        public void Dispose() { }
    }
}
