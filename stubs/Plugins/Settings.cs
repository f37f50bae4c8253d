// Stands in for Plugin.Settings: the device's settings store, kept in ApplicationData/Elvirix/settings.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace Plugin.Settings
{
    public class CrossSettings
    {
        public static CrossSettings Current { get; } = new CrossSettings();

        static readonly object _gate = new object();

        // Read at each use, so a changed ApplicationData folder (XDG_CONFIG_HOME) takes effect at once.
        static string FilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "Elvirix", "settings.json");

        /// <summary>
        /// Nothing is cached: each call reads the whole file again, where the plugin reads the
        /// platform's own preference store.
        /// </summary>
        static Dictionary<string, string> Load() =>
            File.Exists(FilePath) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();

        static void Change(Action<Dictionary<string, string>> change)
        {
            lock (_gate)
            {
                var values = Load();
                change(values);
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(values, Formatting.Indented));
            }
        }

        public T GetValueOrDefault<T>(string key, T defaultValue)
        {
            lock (_gate)
                return Load().TryGetValue(key, out var value) ? (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture) : defaultValue;
        }

        public void AddOrUpdateValue<T>(string key, T value) => Change(values => values[key] = Convert.ToString(value, CultureInfo.InvariantCulture));

        public void Remove(string key) => Change(values => values.Remove(key));
    }
}
