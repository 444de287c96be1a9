// Stands in for Plugin.Settings.Abstractions' ISettings, with the overloads the app's Settings
// helper calls.
namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);
        int GetValueOrDefault(string key, int defaultValue);
        long GetValueOrDefault(string key, long defaultValue);
        void AddOrUpdateValue(string key, string value);
        void AddOrUpdateValue(string key, int value);
        void AddOrUpdateValue(string key, long value);
    }
}
