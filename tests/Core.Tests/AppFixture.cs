using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace Core.Tests
{
    /// <summary>
    /// The server stand-in (stubs/Server, built with the solution) on a free loopback port for the
    /// whole run; each test gets its own phone: a data folder of its own.
    /// </summary>
    public sealed class AppFixture : IDisposable
    {
        private readonly Process _server;
        private readonly List<string> _phones = new List<string>();

        public string ApiUrl { get; }

        public AppFixture()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            ApiUrl = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "App.slnx")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            var dll = Path.Combine(root, "stubs", "Server", "bin", "Debug", "net10.0", "Server.dll");
            _server = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" --urls {ApiUrl}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            _server.OutputDataReceived += (s, e) => { };
            _server.ErrorDataReceived += (s, e) => { };
            _server.BeginOutputReadLine();
            _server.BeginErrorReadLine();

            for (var tries = 0; ; tries++)
            {
                try
                {
                    using (var client = new WebClient())
                        client.DownloadString(ApiUrl + "/api/contact/countries/en");
                    return;
                }
                catch (WebException) when (tries < 150 && !_server.HasExited)
                {
                    Thread.Sleep(200);
                }
            }
        }

        /// <summary>A new phone: an empty data folder, also set for this test process so that the
        /// test can read and write the phone's preferences through the Xamarin.Essentials stand-in.</summary>
        public string NewPhone()
        {
            var dir = Path.Combine(Path.GetTempPath(), "core-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            _phones.Add(dir);
            Environment.SetEnvironmentVariable("APP_DATA_DIR", dir);
            return dir;
        }

        public AppRun Start(string phone) => new AppRun(phone, ApiUrl);

        public void Dispose()
        {
            if (!_server.HasExited)
                _server.Kill();
            foreach (var dir in _phones)
                Directory.Delete(dir, true);
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture> { }
}
