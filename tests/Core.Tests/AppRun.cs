using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;

namespace Core.Tests
{
    /// <summary>
    /// One start of the app: stubs/Host (through tests/Core.Tests.Host) in its own process (a fresh IoC container, Application and
    /// session each time, as when a phone starts the app), used through its stdin commands.
    /// </summary>
    public sealed class AppRun : IDisposable
    {
        private readonly Process _process;
        private readonly List<string> _lines = new List<string>();
        private readonly List<string> _log = new List<string>();
        private int _read, _echo;

        public AppRun(string dataDir, string apiUrl)
        {
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Core.Tests.Host.exe") + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            start.EnvironmentVariables["APP_DATA_DIR"] = dataDir;
            start.EnvironmentVariables["APP_API_URL"] = apiUrl;
            _process = Process.Start(start);
            _process.OutputDataReceived += (s, e) => Add(e.Data);
            _process.ErrorDataReceived += (s, e) => { lock (_log) _log.Add(e.Data); };
            _process.BeginOutputReadLine();
            _process.BeginErrorReadLine();
        }

        private void Add(string line)
        {
            if (line == null) return;
            lock (_lines)
            {
                _lines.Add(line);
                Monitor.PulseAll(_lines);
            }
        }

        /// <summary>All the host printed: screens, dialogs ("?? ") and answers, then its log.</summary>
        public string Output { get { lock (_lines) lock (_log) return string.Join(Environment.NewLine, _lines.Concat(_log)); } }

        public IEnumerable<string> Dialogs { get { lock (_lines) return _lines.Where(l => l.StartsWith("?? ")).ToList(); } }

        /// <summary>Sends a command and waits until the host has run it; its "! " error fails the test.</summary>
        public List<string> Send(string command)
        {
            var marker = "#" + ++_echo;
            _process.StandardInput.WriteLine(command);
            _process.StandardInput.WriteLine("echo " + marker);
            var deadline = DateTime.UtcNow.AddSeconds(30);
            lock (_lines)
            {
                int end;
                while ((end = _lines.IndexOf(marker, _read)) < 0)
                {
                    var left = deadline - DateTime.UtcNow;
                    if (left <= TimeSpan.Zero || _process.HasExited)
                        throw new TimeoutException(command + Environment.NewLine + Output);
                    Monitor.Wait(_lines, left < TimeSpan.FromSeconds(1) ? left : TimeSpan.FromSeconds(1));
                }
                var reply = _lines.GetRange(_read, end - _read);
                _read = end + 1;
                var error = reply.FirstOrDefault(l => l.StartsWith("! "));
                if (error != null)
                    throw new InvalidOperationException(command + ": " + error);
                return reply;
            }
        }

        public void Type(string entry, string text) => Send($"type \"{entry}\" {text}");

        /// <summary>A tap, then a person's pause: the PIN pad ignores a digit that comes within 100 ms
        /// of the last.</summary>
        public void Tap(string target)
        {
            Send("tap " + target);
            Thread.Sleep(150);
        }

        /// <summary>The answer to the open dialog, or to the next one.</summary>
        public void Answer(string text) => Send("answer " + text);

        /// <summary>The screen now: "== pages" and its texts, one a line.</summary>
        public string Show()
        {
            var reply = Send("show");
            var start = reply.FindLastIndex(l => l.StartsWith("== "));
            return string.Join(Environment.NewLine, reply.Skip(start).TakeWhile(l => l != ""));
        }

        /// <summary>Waits until the page is the screen, and returns the screen.</summary>
        public string WaitFor(string page, int seconds = 30) =>
            Wait(screen => screen.Split('\n')[0].TrimEnd().EndsWith(" " + page), "screen " + page, seconds);

        /// <summary>Waits until the text is on the screen or in a dialog, and returns the screen.</summary>
        public string WaitForText(string text, int seconds = 30) =>
            Wait(screen => screen.Contains(text) || Dialogs.Any(d => d.Contains(text)), text, seconds);

        private string Wait(Func<string, bool> done, string what, int seconds)
        {
            var deadline = DateTime.UtcNow.AddSeconds(seconds);
            while (true)
            {
                var screen = Show();
                if (done(screen))
                    return screen;
                if (DateTime.UtcNow > deadline)
                    throw new TimeoutException("no " + what + Environment.NewLine + Output);
                Thread.Sleep(200);
            }
        }

        public void Dispose()
        {
            try { _process.StandardInput.WriteLine("quit"); } catch (IOException) { }
            if (!_process.WaitForExit(5000))
                _process.Kill();
        }
    }
}
