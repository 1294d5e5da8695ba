/*
 * Four log-entry categories: error, success, neutral and debug information.
 */
namespace DevexpressGenericDialogs.Helper
{
    public enum LogType
    {
        Error,
        Success,
        Neutral,
        DebugInformation
    }
}
