/*
 * Callback reply after updating; RestartApplication true makes the helper restart the app through
 * Squirrel.
 */
namespace SquirrelReleaseHelper.Model
{
    public class UpdateCompleteReturnParameter
    {
        public bool RestartApplication { get; set; }

        public UpdateCompleteReturnParameter(bool restartApplication)
        {
            RestartApplication = restartApplication;
        }
    }
}
