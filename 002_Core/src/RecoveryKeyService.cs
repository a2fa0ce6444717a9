/*
 * Creates a recovery key through CertificateServices.SaveUserKey and writes it as RecoveryKey.mbkp
 * in the app cache directory. On iOS and Android the file path is kept in
 * Application.Current.Properties under "rkfp". On UWP the bytes also go to IFileService.SaveFile
 * on the main thread. Any exception, including the one thrown for other platforms, is reported to
 * App Center Crashes and returned as GenericError.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using Security.Library;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Core
{
    public class RecoveryKeyService : IRecoveryKeyService
    {
        private const string RecoveryKeyFileName = "RecoveryKey.mbkp";

        private readonly IFileService _fileService;

        public RecoveryKeyService(IFileService fileService)
        {
            _fileService = fileService;
        }

        public Task<(bool success, string msg)> BackupAsync(string userId)
        {
            return Task.Run(async () =>
            {
                try
                {
                    var recoveryKey = CertificateServices.Instance.SaveUserKey(userId);
                    var filePath = Path.Combine(FileSystem.CacheDirectory, RecoveryKeyFileName);

                    File.WriteAllBytes(filePath, recoveryKey);

                    if (DeviceInfo.Platform == DevicePlatform.iOS || DeviceInfo.Platform == DevicePlatform.Android)
                    {
                        Application.Current.Properties["rkfp"] = filePath;
                    }
                    else if (DeviceInfo.Platform == DevicePlatform.UWP)
                    {
                        // The cache file is written on UWP as well. SaveFile runs on the main
                        // thread and is awaited before success is returned.
                        await MainThread.InvokeOnMainThreadAsync(async () => await _fileService.SaveFile(recoveryKey));
                    }
                    else
                    {
                        // Thrown so that unsupported platforms end in the catch below and report
                        // failure instead of success.
                        throw new Exception(Resource.NotImplementedYet);
                    }
                }
                catch (Exception ex)
                {
                    Crashes.TrackError(ex);
                    return (false, Resource.GenericError);
                }

                return (true, null);
            });
        }
    }
}
