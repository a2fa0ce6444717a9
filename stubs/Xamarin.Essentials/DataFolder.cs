// Stand-in for Xamarin.Essentials (no part of the package): the one folder where this stand-in keeps
// preferences, secure storage and the app's folders, as a phone keeps them in the app's sandbox.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Xamarin.Essentials
{
    internal static class DataFolder
    {
        /// <summary>
        /// APP_DATA_DIR names the folder, so each test and try has its own; it is read on every call
        /// because a test run may change it between tests.
        /// </summary>
        internal static string Root
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("APP_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "QuamefenID");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        internal static string Sub(string name) => Directory.CreateDirectory(Path.Combine(Root, name)).FullName;
    }

    /// <summary>
    /// Keys and values in one file, read and written on every call so they survive a restart and
    /// follow a change of APP_DATA_DIR. Each line is base64(key) and base64(value).
    /// </summary>
    internal sealed class KeyValueFile
    {
        private static readonly object _gate = new object();
        private readonly string _name;

        internal KeyValueFile(string name) => _name = name;

        private string FilePath => Path.Combine(DataFolder.Root, _name);

        internal string Get(string key)
        {
            lock (_gate)
                return Read().TryGetValue(key, out var value) ? value : null;
        }

        /// <summary>A null value removes the key.</summary>
        internal void Set(string key, string value)
        {
            lock (_gate)
            {
                var values = Read();
                if (value == null)
                    values.Remove(key);
                else
                    values[key] = value;
                File.WriteAllLines(FilePath, values.Select(kv => Encode(kv.Key) + " " + Encode(kv.Value)));
            }
        }

        internal void Clear()
        {
            lock (_gate)
                File.Delete(FilePath);
        }

        private Dictionary<string, string> Read()
        {
            if (!File.Exists(FilePath))
                return new Dictionary<string, string>();
            return File.ReadAllLines(FilePath)
                .Select(line => line.Split(' '))
                .ToDictionary(parts => Decode(parts[0]), parts => Decode(parts[1]));
        }

        private static string Encode(string text) => Convert.ToBase64String(Encoding.UTF8.GetBytes(text));

        private static string Decode(string text) => Encoding.UTF8.GetString(Convert.FromBase64String(text));
    }
}
