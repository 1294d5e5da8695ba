// Stand-in for Squirrel.Windows, which no registry here serves: checks a folder or http(s) server
// holding a RELEASES file and copies newer packages into packages/ beside the running program.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;

namespace Squirrel
{
    public class UpdateInfo
    {
        public ReleaseEntry CurrentlyInstalledVersion { get; set; }
        public ReleaseEntry FutureReleaseEntry { get; set; }
        public List<ReleaseEntry> ReleasesToApply { get; set; }
    }

    public class UpdateManager : IDisposable
    {
        readonly string _urlOrPath;
        UpdateInfo _lastCheck;

        static string PackagesDirectory => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "packages");

        public UpdateManager(string urlOrPath)
        {
            if (string.IsNullOrEmpty(urlOrPath))
                throw new ArgumentException("No update server is given.", nameof(urlOrPath));
            _urlOrPath = urlOrPath;
        }

        bool IsHttp => _urlOrPath.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || _urlOrPath.StartsWith("https://", StringComparison.OrdinalIgnoreCase);

        string ServerFile(string name) => IsHttp ? _urlOrPath.TrimEnd('/') + "/" + name : Path.Combine(_urlOrPath, name);

        static List<ReleaseEntry> ParseReleases(string text, bool ignoreDeltaUpdates) =>
            text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Where(line => !string.IsNullOrWhiteSpace(line))
                .Select(line => new ReleaseEntry(line))
                .Where(entry => !(ignoreDeltaUpdates && entry.IsDelta))
                .OrderBy(entry => entry.Version.Version)
                .ToList();

        /// <summary>
        /// Both calls run at once and return a finished task, so no await after them waits for a
        /// message loop (under Mono a message box leaves a Windows Forms context on its thread).
        /// </summary>
        public Task<UpdateInfo> CheckForUpdate(bool ignoreDeltaUpdates)
        {
            string serverReleases;
            using (var client = new WebClient())
            {
                serverReleases = IsHttp ? client.DownloadString(ServerFile("RELEASES")) : File.ReadAllText(ServerFile("RELEASES"));
            }
            var available = ParseReleases(serverReleases, ignoreDeltaUpdates);

            var localReleases = Path.Combine(PackagesDirectory, "RELEASES");
            var installed = File.Exists(localReleases) ? ParseReleases(File.ReadAllText(localReleases), false).LastOrDefault() : null;
            installed = installed ?? new ReleaseEntry(Assembly.GetEntryAssembly().GetName().Version);

            _lastCheck = new UpdateInfo
            {
                CurrentlyInstalledVersion = installed,
                FutureReleaseEntry = available.LastOrDefault() ?? installed,
                ReleasesToApply = available.Where(entry => entry.Version.Version > installed.Version.Version).ToList()
            };
            return Task.FromResult(_lastCheck);
        }

        /// <summary>
        /// Applies the releases that the last CheckForUpdate found, so the server is not read again.
        /// </summary>
        public Task UpdateApp()
        {
            Directory.CreateDirectory(PackagesDirectory);
            using (var client = new WebClient())
            {
                foreach (var release in _lastCheck.ReleasesToApply)
                {
                    var target = Path.Combine(PackagesDirectory, release.Filename);
                    if (IsHttp)
                        client.DownloadFile(ServerFile(release.Filename), target);
                    else
                        File.Copy(ServerFile(release.Filename), target, true);
                    File.AppendAllText(Path.Combine(PackagesDirectory, "RELEASES"), release.EntryAsString + Environment.NewLine);
                }
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Starts the running program again with its arguments and ends this process.
        /// </summary>
        public static void RestartApp()
        {
            var arguments = Environment.GetCommandLineArgs().Skip(1).Select(argument => "\"" + argument + "\"");
            Process.Start(Assembly.GetEntryAssembly().Location, string.Join(" ", arguments));
            Environment.Exit(0);
        }

        public void Dispose()
        {
            // Holds nothing that needs releasing.
        }
    }
}
