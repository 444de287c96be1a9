// Stands in for Plugin.Settings' platform store: values are kept with their type in
// settings.json in the phone's data folder (PHONE_DATA_DIR, else LocalApplicationData/WelritecPhone),
// so they survive a restart.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings
{
    internal class FileSettings : ISettings
    {
        private class Entry
        {
            public string Type { get; set; }
            public string Value { get; set; }
        }

        private readonly object gate = new object();
        private string loadedPath;
        private Dictionary<string, Entry> values;

        private static string FilePath
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("PHONE_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WelritecPhone");
                Directory.CreateDirectory(dir);
                return Path.Combine(dir, "settings.json");
            }
        }

        // Loads the file once per data folder; a changed PHONE_DATA_DIR reads the other folder's file.
        private Dictionary<string, Entry> Values(out string path)
        {
            path = FilePath;
            if (values == null || loadedPath != path)
            {
                values = File.Exists(path)
                    ? JsonSerializer.Deserialize<Dictionary<string, Entry>>(File.ReadAllText(path)) ?? new Dictionary<string, Entry>()
                    : new Dictionary<string, Entry>();
                loadedPath = path;
            }
            return values;
        }

        private T Get<T>(string key, T defaultValue)
        {
            lock (gate)
            {
                if (!Values(out _).TryGetValue(key, out var entry))
                    return defaultValue;
                if (entry.Type != typeof(T).Name)
                    throw new InvalidCastException($"Setting '{key}' holds a {entry.Type}, not a {typeof(T).Name}.");
                return entry.Value == null ? default : (T)Convert.ChangeType(entry.Value, typeof(T), CultureInfo.InvariantCulture);
            }
        }

        private void Set<T>(string key, T value)
        {
            lock (gate)
            {
                var all = Values(out var path);
                all[key] = new Entry { Type = typeof(T).Name, Value = value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture) };
                File.WriteAllText(path, JsonSerializer.Serialize(all));
            }
        }

        public string GetValueOrDefault(string key, string defaultValue) => Get(key, defaultValue);
        public int GetValueOrDefault(string key, int defaultValue) => Get(key, defaultValue);
        public long GetValueOrDefault(string key, long defaultValue) => Get(key, defaultValue);
        /// <summary>
        /// The setters return nothing here, while Plugin.Settings' AddOrUpdateValue returns a bool
        /// and takes an optional file name; this stub also writes the whole settings file on each
        /// call, even when the value is unchanged.
        /// </summary>
        public void AddOrUpdateValue(string key, string value) => Set(key, value);
        public void AddOrUpdateValue(string key, int value) => Set(key, value);
        public void AddOrUpdateValue(string key, long value) => Set(key, value);
    }
}
