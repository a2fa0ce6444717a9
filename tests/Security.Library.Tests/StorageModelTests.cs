/*
 * Checks the settings file and the isolated-store helpers, then the values ClientModel derives
 * from quota, product and online status.
 */
using System.IO;
using Xunit;

namespace Security.Library.Tests
{
    public class StorageModelTests
    {
        [Fact]
        public void L7_SettingsFileAndStoreHelpers()
        {
            // Util is set here as well, so the persistence calls below do not depend on which test
            // ran first.
            Session.Configure();
            ConfigurationPersistence.Save("settings.mv", new byte[] { 1 }, new byte[] { 2 }, new byte[] { 3 }, "alice1");
            Assert.True(ConfigurationPersistence.ExistsPinFile());
            ConfigurationPersistence.Load("settings.mv", out var pk, out var pkSalt, out var publicKey, out var userKey);
            // Each array is one byte long, so comparing first bytes checks that Load returns them
            // in the order Save took them.
            Assert.Equal(new byte[] { 1, 2, 3 }, new[] { pk[0], pkSalt[0], publicKey[0] });
            Assert.Equal("alice1", userKey);
            ConfigurationPersistence.ClearAllData();
            Assert.False(ConfigurationPersistence.ExistsPinFile());

            var store = IsolatedStorageWrapper.Instance;
            const string serial = "l7serial";
            var local = store.GetLocalFileFromURI("https://host/box/a.bin", MessageViewEnum.Received, serial);
            // The directory is made first and then an empty file, so that URIInStore finds the
            // file at the computed path.
            store.MyStore.CreateDirectory(Path.GetDirectoryName(local));
            store.MyStore.CreateFile(local).Dispose();
            Assert.True(store.URIInStore("https://host/box/a.bin", MessageViewEnum.Received, serial));
            store.DeleteLocalFileFromURI("https://host/box/a.bin", MessageViewEnum.Received, serial);
            Assert.False(store.URIInStore("https://host/box/a.bin", MessageViewEnum.Received, serial));
        }

        [Fact]
        public void L8_ClientModelStatusFeaturesAndQuota()
        {
            // 2L << 30 is 2 GiB, shown as "2 GB". 512L << 20 is 512 MiB, a quarter of that, so
            // usage reads 0.25.
            var client = new ClientModel { Quota = 2L << 30, UsageQuota = 512L << 20, Product = (int)ProductEnum.Document };
            Assert.Equal("2 GB", client.FormatedQuota);
            Assert.Equal(0.25f, client.FormatedQuotaUsage);
            Assert.True(client.Features.HasDocument);
            Assert.False(client.Features.HasMessage);
            Assert.False(new ClientModel("partition", "serial") { Product = (int)ProductEnum.Document }.Features.HasMessage);
            // Status stays Offline until OnlineStatus is set to "online".
            Assert.Equal(ContactStatusEnum.Offline, client.Status);
            client.OnlineStatus = "online";
            Assert.Equal(ContactStatusEnum.Online, client.Status);
        }
    }
}
