using LiteDB;
using System.IO;
using Xamarin.Essentials;

namespace Core
{
    /// <summary>
    /// The local LiteDB database, encrypted with the user's PIN.
    /// </summary>
    public static class StoreService
    {
        private static string DataBasePath => Path.Combine(FileSystem.AppDataDirectory, "store.db");

        public static LiteDatabase Instance { get; private set; }

        /// <summary>
        /// AppConfiguration.Initialize runs twice in a row after a PIN is made, so a database that
        /// is already open is kept.
        /// </summary>
        public static void Start(string pin)
        {
            if (Instance != null)
                return;

            Instance = new LiteDatabase(new ConnectionString { Filename = DataBasePath, Password = pin });
        }

        /// <summary>
        /// "Forgot PIN" calls this before the database was ever opened, so only the file may exist.
        /// </summary>
        public static void DeleteDataBase()
        {
            Instance?.Dispose();
            Instance = null;

            if (File.Exists(DataBasePath))
                File.Delete(DataBasePath);
        }
    }
}
