/*
 * Empty argument passed to the UpdateComplete callback after updates are applied.
 */
namespace SquirrelReleaseHelper.Model
{
    public class UpdateCompleteParameter
    {
    }
}
