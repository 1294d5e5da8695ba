/*
 * Callback reply; only InstallUpdate true lets the helper apply the found update.
 */
namespace SquirrelReleaseHelper.Model
{
    public class NewVersionAvailableReturnParameter
    {
        public bool InstallUpdate { get; set; }

        public NewVersionAvailableReturnParameter(bool installUpdate)
        {
            this.InstallUpdate = installUpdate;
        }
    }
}
