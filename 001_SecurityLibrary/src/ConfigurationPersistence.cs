/*
 * Stores a key set (private key, its salt, public key and a user key string) as one
 * binary-serialized object in the assembly's isolated storage, and reads it back. Save builds an
 * instance of this class and serializes it under a lock. Load deserializes it through a binder
 * that accepts only this class's type name; if reading fails, it deletes the file and rethrows.
 * Both Save and a successful Load record the user key in a static field. ExistsPinFile and
 * ClearAllData use fixed file names instead of the name passed to Save and Load.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Security.Library
{
    [Serializable]
    public class ConfigurationPersistence
    {
        #region Public Properties

        /// <summary>
        /// These public fields are the serialized payload. BinaryFormatter records field names, so
        /// renaming one stops existing files from loading back into it.
        /// </summary>
        public byte[] PrivateKey;
        public byte[] PrivateKeySalt;
        public byte[] PublicKey;
        public string UserKey;

        /// <summary>
        /// Holds the user key from the latest Save or successful Load. Because it is static, every
        /// caller in the process shares it.
        /// </summary>
        private static string cachedClientRowKey;

        /// <summary>
        /// Static, so it serializes the directory creation and write of every Save in the process,
        /// whatever wrapper instance each one uses.
        /// </summary>
        private static volatile object _objectLock = new object();
        #endregion

        #region " File Persistence Methods "

        /// <summary>
        ///     Determines whether a file containing the configuration exists.
        /// </summary>
        /// <returns>
        ///     <c>true</c> if this instance contains file; otherwise, <c>false</c>.
        /// </returns>
        public static bool ExistsPinFile()
        {
            // Checks only the fixed name settings.mv, so it reports a saved configuration only
            // when Save was given that name.
            return IsolatedStorageWrapper.Instance.MyStore.FileExists("settings.mv");
        }

        /// <summary>
        ///     Saves the specified file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="pk">The pk.</param>
        /// <param name="pkSalt">The pk salt.</param>
        /// <param name="publicKey">The public key.</param>
        /// <param name="userKey">The user key.</param>
        public static void Save(string fileName, byte[] pk, byte[] pkSalt, byte[] publicKey, string userKey)
        {
            var configFile = new ConfigurationPersistence
            {
                PrivateKey = pk,
                PrivateKeySalt = pkSalt,
                PublicKey = publicKey,
                UserKey = userKey
            };

            // The key is cached before the write, so it stays set even if the write below throws.
            cachedClientRowKey = userKey;

            lock (_objectLock)
            {
                string directoryName = Path.GetDirectoryName(fileName);
                // For a name such as a/settings.mv this gives a, and that folder is created inside
                // the store before a file is opened in it.
                if (directoryName != null && !IsolatedStorageWrapper.Instance.MyStore.DirectoryExists(directoryName))
                {
                    IsolatedStorageWrapper.Instance.MyStore.CreateDirectory(directoryName);
                }

                // OpenOrCreate reuses an existing file without truncating it, and the new object
                // is written from its start.
                using (var fs = IsolatedStorageWrapper.Instance.MyStore.OpenFile(fileName,
                    FileMode.OpenOrCreate,
                    FileAccess.ReadWrite))
                {
                    BinaryFormatter formatter = GetBinaryFormatter();
                    formatter.Serialize(fs, configFile);
                }
            }
        }

        /// <summary>
        ///     Loads the specified file.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="pk">The pk.</param>
        /// <param name="pkSalt">The pk salt.</param>
        /// <param name="publicKey">The public key.</param>
        /// <param name="userKey">The user key.</param>
        public static void Load(string fileName, out byte[] pk, out byte[] pkSalt, out byte[] publicKey,
            out string userKey)
        {
            // Outputs are preset, so a missing file, or a stream that deserializes to another
            // type, yields nulls and an empty user key instead of an exception.
            pk = null;
            pkSalt = null;
            publicKey = null;
            userKey = string.Empty;
            if (IsolatedStorageWrapper.Instance.MyStore.FileExists(fileName))
            {
                try
                {
                    using (var fs = IsolatedStorageWrapper.Instance.MyStore.OpenFile(fileName, FileMode.Open,
                        FileAccess.Read))
                    {
                        fs.Seek(0, SeekOrigin.Begin);
                        var formatter = GetBinaryFormatter();
                        // The binder from GetBinaryFormatter rejects any bound type name other
                        // than this class with a SerializationException, which the catch below
                        // handles.
                        var configFile = formatter.Deserialize(fs) as ConfigurationPersistence;
                        if (configFile != null)
                        {
                            pk = configFile.PrivateKey;
                            pkSalt = configFile.PrivateKeySalt;
                            publicKey = configFile.PublicKey;
                            userKey = configFile.UserKey;
                            cachedClientRowKey = userKey;
                        }
                    }
                }
                catch (Exception)
                {
                    // Any failure while opening or deserializing removes the file, so the next
                    // Load with this name finds nothing; the original exception still propagates.
                    IsolatedStorageWrapper.Instance.MyStore.DeleteFile(fileName);
                    throw;
                }
            }
        }

        /// <summary>
        /// Deletes loggedUser and settings.mv from the store root if they exist. Missing files are
        /// skipped, and cachedClientRowKey is left as it was.
        /// </summary>
        public static void ClearAllData()
        {
            if (IsolatedStorageWrapper.Instance.MyStore.FileExists("loggedUser"))
            {
                IsolatedStorageWrapper.Instance.MyStore.DeleteFile("loggedUser");
            }

            if (IsolatedStorageWrapper.Instance.MyStore.FileExists("settings.mv"))
            {
                IsolatedStorageWrapper.Instance.MyStore.DeleteFile("settings.mv");
            }
        }
        #endregion

        #region " Private methods "

        /// <summary>
        /// The Simple assembly style matches types without the assembly version, and the binder
        /// then limits what Deserialize may construct.
        /// </summary>
        private static BinaryFormatter GetBinaryFormatter()
        {
            return new BinaryFormatter
            {
                AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple,
                Binder = new ConfigurationBinder()
            };
        }

        private sealed class ConfigurationBinder : SerializationBinder
        {
            /// <summary>
            /// Compares only the full type name and ignores assemblyName. A stream naming
            /// Security.Library.ConfigurationPersistence binds; any other name throws.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (typeName == typeof(ConfigurationPersistence).FullName)
                {
                    return typeof(ConfigurationPersistence);
                }

                throw new SerializationException("Unexpected type in configuration file: " + typeName);
            }
        }

        #endregion
    }
}
