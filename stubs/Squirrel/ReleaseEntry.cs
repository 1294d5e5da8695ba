// Stand-in for Squirrel.Windows, which no registry here serves: one line of a RELEASES file,
// "SHA1 FILENAME SIZE", with FILENAME like App-1.2.0-full.nupkg.
using System;
using System.Text.RegularExpressions;

namespace Squirrel
{
    public class SemanticVersion
    {
        public SemanticVersion(Version version)
        {
            Version = new Version(version.Major, version.Minor, Math.Max(version.Build, 0));
        }

        public Version Version { get; }

        public override string ToString() => Version.ToString();
    }

    public class ReleaseEntry
    {
        /// <summary>
        /// Only dotted numbers are matched, so a prerelease name such as App-1.2.0-beta-full.nupkg
        /// throws here, unlike Squirrel, which accepts prerelease versions.
        /// </summary>
        static readonly Regex FileVersion = new Regex(@"-(\d+(\.\d+)+)-(full|delta)\.nupkg$", RegexOptions.IgnoreCase);

        public ReleaseEntry(string line)
        {
            var parts = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length != 3)
                throw new FormatException($"A RELEASES line must be \"SHA1 FILENAME SIZE\": {line}");
            var match = FileVersion.Match(parts[1]);
            if (!match.Success)
                throw new FormatException($"No version in the package name {parts[1]}");
            Filename = parts[1];
            IsDelta = match.Groups[3].Value.Equals("delta", StringComparison.OrdinalIgnoreCase);
            Version = new SemanticVersion(System.Version.Parse(match.Groups[1].Value));
            EntryAsString = line.Trim();
        }

        public ReleaseEntry(Version version)
        {
            Version = new SemanticVersion(version);
        }

        public string Filename { get; }
        public bool IsDelta { get; }
        public SemanticVersion Version { get; }
        public string EntryAsString { get; }
    }
}
