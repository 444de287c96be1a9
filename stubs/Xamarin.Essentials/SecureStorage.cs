// Stands in for Xamarin.Essentials' SecureStorage: key-value strings kept in securestorage.json in
// the phone's data folder. An unset key reads null; writing null removes the key.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        private static readonly object gate = new object();

        private static Dictionary<string, string> Load(string path) =>
            File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
                : new Dictionary<string, string>();

        private static string FilePath => Path.Combine(DataFolder.Path, "securestorage.json");

        public static Task<string> GetAsync(string key)
        {
            lock (gate)
            {
                return Task.FromResult(Load(FilePath).TryGetValue(key, out var value) ? value : null);
            }
        }

        public static Task SetAsync(string key, string value)
        {
            lock (gate)
            {
                var path = FilePath;
                var all = Load(path);
                // A null value removes the key here, whereas Xamarin.Essentials throws on a null
                // value.
                if (value == null)
                    all.Remove(key);
                else
                    all[key] = value;
                // The values are stored as plain JSON, not encrypted as on a device.
                File.WriteAllText(path, JsonSerializer.Serialize(all));
            }
            return Task.CompletedTask;
        }
    }
}
