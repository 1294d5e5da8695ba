/*
 * Four error-report options, from showing no report to saving the exception with additional data.
 */
namespace DevexpressGenericDialogs.Model
{
    public enum SaveErrorReportType
    {
        NoErrorReportVisible,
        DelegateErrorReportButton,
        SaveExceptionAsErrorReport,
        SaveExceptionAndAdditionalData
    }
}
