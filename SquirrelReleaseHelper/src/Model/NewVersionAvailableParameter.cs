/*
 * Carries the available release version and the installed version to the NewVersionAvailable
 * callback, which decides whether to install.
 */
using System;

namespace SquirrelReleaseHelper.Model
{
    public class NewVersionAvailableParameter
    {
        public Version NewVersion { get; set; }
        public Version OldVersion { get; set; }

        public NewVersionAvailableParameter(Version newVersion, Version oldVersion)
        {
            NewVersion = newVersion;
            OldVersion = oldVersion;
        }
    }
}
