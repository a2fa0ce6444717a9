// Stand-in for Xamarin.Essentials Preferences, SecureStorage and FileSystem: kept in files in the
// data folder (APP_DATA_DIR). Only the value types the app stores: bool, string and DateTime.
using System;
using System.Globalization;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        private static readonly KeyValueFile _store = new KeyValueFile("preferences");

        public static bool Get(string key, bool defaultValue) => _store.Get(key) is string value ? bool.Parse(value) : defaultValue;

        public static string Get(string key, string defaultValue) => _store.Get(key) ?? defaultValue;

        // DateTime is kept as its binary form so its Kind (the app stores UTC) survives.
        public static DateTime Get(string key, DateTime defaultValue) =>
            _store.Get(key) is string value ? DateTime.FromBinary(long.Parse(value, CultureInfo.InvariantCulture)) : defaultValue;

        public static void Set(string key, bool value) => _store.Set(key, value.ToString());

        // As on a phone, setting null removes the key.
        public static void Set(string key, string value) => _store.Set(key, value);

        public static void Set(string key, DateTime value) => _store.Set(key, value.ToBinary().ToString(CultureInfo.InvariantCulture));

        public static void Clear() => _store.Clear();
    }

    /// <summary>
    /// Not encrypted here: the data folder stands in for the phone's keystore.
    /// </summary>
    public static class SecureStorage
    {
        private static readonly KeyValueFile _store = new KeyValueFile("securestorage");

        public static Task<string> GetAsync(string key) => Task.FromResult(_store.Get(key));

        public static Task SetAsync(string key, string value)
        {
            _store.Set(key, value);
            return Task.CompletedTask;
        }

        public static void RemoveAll() => _store.Clear();
    }

    public static class FileSystem
    {
        public static string CacheDirectory => DataFolder.Sub("cache");

        public static string AppDataDirectory => DataFolder.Sub("files");
    }
}
