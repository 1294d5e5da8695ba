/*
 * Checks for an application update in the background and asks the host, or a Windows Forms message
 * box, whether to install it and whether to restart. CheckAndUpdate starts a thread-pool task and
 * returns at once. The task reads the server address from a custom appSettings section unless one
 * is passed, queries Squirrel's UpdateManager, and applies releases only after consent. The three
 * static delegate properties are shared hooks: when set, each replaces its message box, and the
 * task reads each one only when it reaches that step. Any exception in the task goes to OnError or
 * to an error message box.
 */
using Squirrel;
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using SquirrelReleaseHelper.Model;

namespace SquirrelReleaseHelper
{
    public static class SquirrelReleaseHelper
    {
        public delegate NewVersionAvailableReturnParameter NewVersionAvailableDelegate(NewVersionAvailableParameter newVersionAvailableParameter);
        public delegate UpdateCompleteReturnParameter UpdateCompleteDelegate(UpdateCompleteParameter updateCompleteParameter);
        public delegate void OnErrorDelegate(Exception exception);

        public static NewVersionAvailableDelegate NewVersionAvailable { get; set; }
        public static UpdateCompleteDelegate UpdateComplete { get; set; }
        public static OnErrorDelegate OnError { get; set; }

        /// <summary>
        /// Check in the running application if an update from the update server is available and trigger the install dialog
        /// </summary>
        /// <param name="serverAdress">Overrides the server adress to check for updates</param>
        /// <param name="appsettingsConfigurationNodeName">Overrides the server adress nodename</param>
        public static void CheckAndUpdate(
            string serverAdress = null,
            string appsettingsConfigurationNodeName = null)
        {
            // The Task is not returned, so callers cannot await it, and the hooks and message
            // boxes run on a thread-pool thread rather than the caller's thread.
            Task.Run(async () =>
            {
                try
                {
                    //Retrieve update server settings
                    string settingsValue = (ConfigurationManager.GetSection("customAppSettingsGroup/customAppSettings") as NameValueCollection)?.Get(appsettingsConfigurationNodeName ?? "UpdateServerAdress");

                    bool doUpdate = false;

                    // An explicit serverAdress wins over the configured value, and the
                    // configuration key defaults to UpdateServerAdress.
                    using (var mgr = new UpdateManager(serverAdress ?? settingsValue))
                    {
                        var updates = await mgr.CheckForUpdate(false);
                        // The user is asked only when at least one release is waiting to be
                        // applied.
                        if (updates.ReleasesToApply.Any())
                        {
                            if (NewVersionAvailable != null)
                            {
                                // Passes the future release's and the installed release's
                                // versions, each unwrapped to System.Version.
                                var modal = NewVersionAvailable(new NewVersionAvailableParameter(updates.FutureReleaseEntry.Version.Version, updates.CurrentlyInstalledVersion.Version.Version));
                                // A null reply from the hook counts as declining the update.
                                doUpdate = modal?.InstallUpdate ?? false;
                            }
                            else
                            {
                                //FROM Winform
                                if (MessageBox.Show("New version available!\n\nCurrent version: " + updates.CurrentlyInstalledVersion.Version +
                                    "\nNew version: " + updates.FutureReleaseEntry.Version +
                                    "\n\nUpdate application now?", "Update",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                                {
                                    doUpdate = true;
                                }
                            }

                            if (doUpdate)
                            {
                                // Runs while the manager is still open; if it throws, control
                                // jumps to the catch and no restart prompt appears.
                                await mgr.UpdateApp();
                            }
                        }
                    }

                    // Reached with true only when the user agreed and UpdateApp finished, after
                    // the manager has been disposed.
                    if (doUpdate)
                    {
                        if (UpdateComplete != null)
                        {
                            var modal = UpdateComplete(new UpdateCompleteParameter());
                            // Restarts only when the hook returns an object with
                            // RestartApplication set to true; a null reply means no restart.
                            if (modal?.RestartApplication ?? false)
                            {
                                UpdateManager.RestartApp();
                            }
                            return;
                        }
                        else
                        {
                            // WINFORM UI
                            if (MessageBox.Show("Update complete, do you want to restart?", "Update Complete", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                            {
                                UpdateManager.RestartApp();
                            }
                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (OnError != null)
                    {
                        // When OnError is set, it receives the original exception and no message
                        // box is shown.
                        OnError(ex);
                        return;
                    }
                    string totalException = "";
                    // Walks the InnerException chain from the outermost exception inward; an
                    // exception with one inner exception yields two Exception and StackTrace
                    // blocks.
                    while (ex != null)
                    {
                        totalException += String.Format("Exception:\n{0}\n\n StackTrace:\n{1}", ex.Message, ex.StackTrace);
                        ex = ex.InnerException;
                    }
                    // WINFORM UI
                    MessageBox.Show(totalException, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            });
        }
    }
}
