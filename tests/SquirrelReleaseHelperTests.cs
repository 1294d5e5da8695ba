/*
 * Runs SquirrelReleaseHelper against a temporary folder that serves as the update server, plus a
 * packages folder beside the test binaries holding the installed RELEASES list, so each test
 * starts from App 1.0.0. Results arrive through the static callbacks NewVersionAvailable,
 * UpdateComplete and OnError. Each test turns these into TaskCompletionSource results and waits
 * with a timeout, and Dispose clears the callbacks and deletes both folders after each test. The
 * cases are a newer release accepted and not offered again, a server taken from the configuration
 * and declined, and a server without RELEASES reported as an IOException.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using SquirrelReleaseHelper.Model;
using Xunit;
using Helper = SquirrelReleaseHelper.SquirrelReleaseHelper;

namespace Tests
{
    /// <summary>
    /// The helper's callbacks are static, so these tests share one class and run one after another.
    /// </summary>
    public class SquirrelReleaseHelperTests : IDisposable
    {
        /// <summary>
        /// An upper bound for the callbacks, so a missing call fails the test instead of hanging
        /// it.
        /// </summary>
        static readonly TimeSpan Wait = TimeSpan.FromSeconds(20);
        /// <summary>
        /// A fresh Guid-named folder for each test instance keeps one test's server files out of
        /// another's.
        /// </summary>
        readonly string _server = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        readonly string _packages = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "packages");

        public SquirrelReleaseHelperTests()
        {
            Directory.CreateDirectory(_server);
            Directory.CreateDirectory(_packages);
            // The installed list names App-1.0.0, which is the OldVersion the first test expects.
            File.WriteAllText(Path.Combine(_packages, "RELEASES"), "0000000000000000000000000000000000000000 App-1.0.0-full.nupkg 3\n");
        }

        public void Dispose()
        {
            // Resetting the static callbacks stops a late call from one test from completing the
            // next test's sources.
            Helper.NewVersionAvailable = null;
            Helper.UpdateComplete = null;
            Helper.OnError = null;
            Directory.Delete(_server, true);
            Directory.Delete(_packages, true);
        }

        [Fact]
        public void CheckAndUpdateInstallsTheNewerReleaseOnce()
        {
            File.WriteAllText(Path.Combine(_server, "App-1.1.0-full.nupkg"), "new");
            // The server lists 1.0.0 and 1.1.0; only 1.1.0 is newer than the installed 1.0.0, so
            // it alone should be offered and copied.
            File.WriteAllText(Path.Combine(_server, "RELEASES"),
                "1111111111111111111111111111111111111111 App-1.0.0-full.nupkg 3\n" +
                "2222222222222222222222222222222222222222 App-1.1.0-full.nupkg 3\n");
            var offered = new TaskCompletionSource<NewVersionAvailableParameter>();
            var completed = new TaskCompletionSource<bool>();
            var failed = new TaskCompletionSource<Exception>();
            // TrySetResult is used so that a repeated call does not throw inside the helper.
            Helper.NewVersionAvailable = p => { offered.TrySetResult(p); return new NewVersionAvailableReturnParameter(true); };
            // The package's existence is checked at the moment of the callback, which shows it was
            // copied before UpdateComplete ran.
            Helper.UpdateComplete = p => { completed.TrySetResult(File.Exists(Path.Combine(_packages, "App-1.1.0-full.nupkg"))); return new UpdateCompleteReturnParameter(false); };
            Helper.OnError = e => failed.TrySetResult(e);

            Helper.CheckAndUpdate(_server);

            // On a timeout, the message includes any exception that OnError received.
            Assert.True(completed.Task.Wait(Wait), "UpdateComplete was not called: " + (failed.Task.IsCompleted ? failed.Task.Result.ToString() : ""));
            Assert.True(completed.Task.Result, "the package was not copied before UpdateComplete");
            Assert.Equal(new Version(1, 1, 0), offered.Task.Result.NewVersion);
            Assert.Equal(new Version(1, 0, 0), offered.Task.Result.OldVersion);

            // After 1.1.0 has been installed, the same server must offer nothing; two seconds
            // without a call counts as no offer.
            var offeredAgain = new TaskCompletionSource<bool>();
            Helper.NewVersionAvailable = p => { offeredAgain.TrySetResult(true); return new NewVersionAvailableReturnParameter(false); };
            Helper.CheckAndUpdate(_server);
            Assert.False(offeredAgain.Task.Wait(TimeSpan.FromSeconds(2)), "the installed release was offered again");
            Assert.False(failed.Task.IsCompleted);
        }

        [Fact]
        public void CheckAndUpdateTakesTheServerFromTheConfigAndInstallsNothingWhenDeclined()
        {
            // The no-argument call below is expected to reach this folder through the
            // configuration.
            var server = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "update-server");
            Directory.CreateDirectory(server);
            File.WriteAllText(Path.Combine(server, "RELEASES"), "3333333333333333333333333333333333333333 App-2.0.0-full.nupkg 3\n");
            var offered = new TaskCompletionSource<NewVersionAvailableParameter>();
            var completed = new TaskCompletionSource<bool>();
            var failed = new TaskCompletionSource<Exception>();
            // Both callbacks return null, and the assertions below expect that to leave the update
            // uninstalled.
            Helper.NewVersionAvailable = p => { offered.TrySetResult(p); return null; };
            Helper.UpdateComplete = p => { completed.TrySetResult(true); return null; };
            Helper.OnError = e => failed.TrySetResult(e);
            var currentDirectory = Environment.CurrentDirectory;
            // The current directory is changed for the call and put back in finally, even when an
            // assertion fails.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            try
            {
                Helper.CheckAndUpdate();

                Assert.True(offered.Task.Wait(Wait), "no release was offered: " + (failed.Task.IsCompleted ? failed.Task.Result.ToString() : ""));
                Assert.Equal(new Version(2, 0, 0), offered.Task.Result.NewVersion);
                Assert.False(completed.Task.Wait(TimeSpan.FromSeconds(2)), "a declined update completed");
                // The installed RELEASES list must not have gained a 2.0.0 line.
                Assert.DoesNotContain("App-2.0.0", File.ReadAllText(Path.Combine(_packages, "RELEASES")));
            }
            finally
            {
                Environment.CurrentDirectory = currentDirectory;
                Directory.Delete(server, true);
            }
        }

        [Fact]
        public void CheckAndUpdateReportsAServerWithoutReleasesThroughOnError()
        {
            var failed = new TaskCompletionSource<Exception>();
            Helper.NewVersionAvailable = p => new NewVersionAvailableReturnParameter(false);
            Helper.OnError = e => failed.TrySetResult(e);

            // The server folder has no RELEASES file, so reading it fails; the
            // FileNotFoundException from a missing file derives from IOException, which the
            // assertion accepts.
            Helper.CheckAndUpdate(_server);

            Assert.True(failed.Task.Wait(Wait));
            Assert.IsAssignableFrom<IOException>(failed.Task.Result);
        }
    }
}
