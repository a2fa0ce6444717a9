/*
 * Opens the assembly's isolated store and maps messages to per-client paths of the form
 * clientCertSerial/SND, RCV, DRT or TMPs followed by a file name. Instance builds a fresh wrapper
 * on each access: it picks the machine store when the OS major version is 5 and the user store
 * otherwise, and it sets the current thread's cultures to Util.Culture as a side effect. The URI
 * helpers take the last path segment of a blob URI as the local file name. The delete helpers skip
 * files that do not exist.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Threading;

namespace Security.Library
{
    public class IsolatedStorageWrapper
    {
        private const string DIRTmp = "TMPs";
        public const string DIRSent = "SND";
        public const string DIRReceived = "RCV";
        public const string DIRDrafts = "DRT";

        private static readonly object SyncRoot = new object();

        private IsolatedStorageFile _isoStore;

        private IsolatedStorageWrapper()
        {
            // Major version 5 selects the machine-wide store; every other version uses the
            // per-user store.
            if (Environment.OSVersion.Version.Major == 5)
            {
                _isoStore = IsolatedStorageFile.GetMachineStoreForAssembly();
            }
            else
            {
                _isoStore = IsolatedStorageFile.GetUserStoreForAssembly();
            }

            // Every Instance access resets the calling thread's culture and UI culture.
            Thread.CurrentThread.CurrentUICulture = Util.Culture;
            Thread.CurrentThread.CurrentCulture = Util.Culture;
        }

        public static IsolatedStorageWrapper Instance
        {
            get
            {
                // Nothing is cached: each call returns a new object with its own store handle.
                return new IsolatedStorageWrapper();
            }
        }

        public IsolatedStorageFile MyStore
        {
            get
            {
                return _isoStore;
            }
            set
            {
                _isoStore = value;
            }
        }

        public bool URIInStore(string blobURI, MessageViewEnum view, string clientCertSerial)
        {
            var localName = Path.GetFileName(new Uri(blobURI).LocalPath);

            switch (view)
            {
                case MessageViewEnum.Sent:
                    return localName != null && _isoStore.FileExists(Path.Combine(clientCertSerial, DIRSent, localName));

                case MessageViewEnum.Received:
                    return localName != null && _isoStore.FileExists(Path.Combine(clientCertSerial, DIRReceived, localName));

                default:
                    // Draft and any other view are not looked up here, so they report false.
                    return false;
            }
        }

        public string GetLocalFileFromURI(string blobURI, MessageViewEnum view, string clientCertSerial)
        {
            var localName = Path.GetFileName(new Uri(blobURI).LocalPath);

            switch (view)
            {
                case MessageViewEnum.Sent:
                    if (localName != null) return Path.Combine(clientCertSerial, DIRSent, localName);
                    break;
                case MessageViewEnum.Received:
                    if (localName != null) return Path.Combine(clientCertSerial, DIRReceived, localName);
                    break;
            }

            // Draft and unknown views reach this line and give an empty string.
            return string.Empty;
        }

        public string GetLocalFileFromFile(string file, MessageViewEnum view, string clientCertSerial)
        {
            var localName = Path.GetFileName(file);

            switch (view)
            {
                case MessageViewEnum.Sent:
                    if (localName != null) return Path.Combine(clientCertSerial, DIRSent, localName);
                    break;
                case MessageViewEnum.Received:
                    if (localName != null) return Path.Combine(clientCertSerial, DIRReceived, localName);
                    break;
                case MessageViewEnum.Draft:
                    if (localName != null) return Path.Combine(clientCertSerial, DIRDrafts, localName);
                    break;
            }

            return string.Empty;
        }

        public string[] GetUnsentMessages(string clientCertSerial)
        {
            var sentDirectory = Path.Combine(clientCertSerial, DIRSent);
            if (_isoStore.DirectoryExists(sentDirectory))
            {
                // Returns only names ending in .xml1 inside the client's sent folder; a missing
                // folder gives an empty array instead of an exception.
                return _isoStore.GetFileNames(Path.Combine(sentDirectory, "*.xml1"));
            }
            else
            {
                return new string[0];
            }
        }

        public void DeleteLocalFileFromURI(string blobURI, MessageViewEnum view, string clientCertSerial)
        {
            // blobURI may hold several comma-separated URIs; each one is mapped and deleted
            // separately.
            foreach (var file in blobURI.Split(','))
            {
                var localFile = GetLocalFileFromURI(file, view, clientCertSerial);
                if (_isoStore.FileExists(localFile))
                    _isoStore.DeleteFile(localFile);
            }
        }

        public void DeleteLocalFileFromFilename(string filename, MessageViewEnum view, string clientCertSerial)
        {
            var localFile = GetLocalFileFromFile(filename, view, clientCertSerial);
            if (_isoStore.FileExists(localFile))
                _isoStore.DeleteFile(localFile);
        }

        public void DeleteLocalFileFromFullPath(string fullPathToFile)
        {
            if (_isoStore.FileExists(fullPathToFile))
                _isoStore.DeleteFile(fullPathToFile);
        }

        public void DeleteTempDirectory(string clientCertSerial)
        {
            if (_isoStore.DirectoryExists(GetTempDirectory(clientCertSerial)))
            {
                // GetFileNames returns names without their directory, so each name is combined
                // with the temp path again before deleting. The directory must be empty before
                // DeleteDirectory.
                foreach (var file in _isoStore.GetFileNames(Path.Combine(GetTempDirectory(clientCertSerial), "*")))
                {
                    _isoStore.DeleteFile(Path.Combine(GetTempDirectory(clientCertSerial), file));
                }
                _isoStore.DeleteDirectory(GetTempDirectory(clientCertSerial));
            }
        }

        public string GetTempDirectory(string clientCertSerial)
        {
            return Path.Combine(clientCertSerial, DIRTmp);
        }
    }
}
