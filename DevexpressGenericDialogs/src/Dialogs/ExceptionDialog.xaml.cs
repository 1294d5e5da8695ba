using DevExpress.Xpf.Core;
using System;
using System.Windows;
using DevexpressGenericDialogs.Model;
using System.Windows.Controls;
using System.Windows.Documents;
using DevexpressGenericDialogs.Helper;
using System.Diagnostics;

namespace DevexpressGenericDialogs.Dialogs
{
    /// <summary>
    /// Interaction logic for ExceptionDialog.xaml
    /// </summary>
    public partial class ExceptionDialog : DXWindow
    {
        public delegate void AddAditionalDataToCrashReport(ArchiveHelper archiveHelper);
        public delegate void Quit(DXWindow exceptionDialog);
        public delegate void SaveErrorReport(DXWindow exceptionDialog);

        public event Quit QuitEvent;
        public event SaveErrorReport SaveErrorReportEvent;
        public event AddAditionalDataToCrashReport AddAditionalDataToCrashReportEvent;
        public string LogFilePath { get; set; }
        public string ApplicationName { get; set; }
        public string QuitButtonCustomName { set => QuitButton.Content = value; }
        /// <summary>
        /// This setter writes to the same button content as QuitButtonCustomName. Whichever one is
        /// set last wins.
        /// </summary>
        public string QuitButtonCustomText { set => QuitButton.Content = value; }

        /// <summary>
        /// Creates a dialog for a given exception with the ability to save the exception
        /// </summary>
        /// <param name="exception">The exception which should be show und save in the GUI</param>
        /// <param name="saveErrorReportEnabled">(optional=true) Indicates if the user should be able to store a error report</param>
        /// <param name="customTitle">(optional=null) A custom title of the exeption window</param>
        /// <param name="customDescription">(optional=null) A custom title of the description of the exeption</param>
        /// <param name="owner">(optional = null) The owner window of the dialog</param>
        public ExceptionDialog(Exception exception, bool saveErrorReportEnabled = true, string customTitle = null, string customDescription = null, Window owner = null)
        {
            // The legacy flag maps onto the two basic report types. True saves the exception as a
            // zip report and false means no button.
            Initialize(exception, saveErrorReportEnabled ? SaveErrorReportType.SaveExceptionAsErrorReport : SaveErrorReportType.NoErrorReportVisible, customTitle, customDescription, owner);
        }

        /// <summary>
        /// Creates a dialog for a given exception with the ability to save the exception
        /// </summary>
        /// <param name="exception">The exception which should be show und save in the GUI</param>
        /// <param name="errorReportType">Type and behavior of the Error Report Generation</param>
        /// <param name="customTitle">(optional=null) A custom title of the exeption window</param>
        /// <param name="customDescription">(optional=null) A custom title of the description of the exeption</param>
        /// <param name="owner">(optional = null) The owner window of the dialog</param>
        public ExceptionDialog(Exception exception, SaveErrorReportType errorReportType, string customTitle = null, string customDescription = null, Window owner = null)
        {
            Initialize(exception, errorReportType, customTitle, customDescription, owner);
        }

        private void Initialize(Exception exception, SaveErrorReportType errorReportType, string customTitle = null, string customDescription = null, Window owner = null)
        {
            // Owner and the startup position are set before InitializeComponent. Even with an
            // owner, the dialog opens centred on the screen and not over the owner.
            ShowIcon = false;
            Owner = owner;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;

            InitializeComponent();

            if (customTitle != null)
            {
                Title = customTitle;
            }

            if (customDescription != null)
            {
                ExceptionText.Text = customDescription;
            }

            // Display the correct exception details
            Exception ex = exception;
            // Walk to the innermost exception, because that message usually names the root cause.
            // A null exception throws here, after InitializeComponent has already run.
            while (ex.InnerException != null)
            {
                ex = ex.InnerException;
            }
            string exceptionMessage = $"{ex.GetType()} {ex.Message}";
            // Messages over 200 characters are cut short in the bold line. The full text goes into
            // a tooltip wrapped at 100 characters, so the window layout stays the same.
            if(exceptionMessage.Length > 200)
            {
                ExceptionDetails.Text = Extensions.Truncate(exceptionMessage, 200);
                ExceptionDetails.ToolTip = Extensions.WordWrap(exceptionMessage, 100);
            }
            else
            {
                ExceptionDetails.Text = exceptionMessage;
            }

            // If QuitEvent has subscribers, the window is not closed. The handler receives the
            // dialog and must close it or end the app itself.
            QuitButton.Click += (sender, args) =>
            {
                if(QuitEvent != null)
                {
                    QuitEvent(this);
                }
                else
                {
                    Close();
                }
            };

            // Enable save error report bevahior
            SaveError.Visibility = errorReportType == SaveErrorReportType.NoErrorReportVisible ? Visibility.Hidden : Visibility.Visible;
            // Each handler is attached once, in the constructor. A report type that is changed
            // later has no effect. NoErrorReportVisible and any other value add no click
            // handler.
            switch (errorReportType)
            {
                // Invoke callback
                case SaveErrorReportType.DelegateErrorReportButton:
                    SaveError.Click += (sender, args) => { SaveErrorReportEvent?.Invoke(this); };
                    break;
                // Generate ZIP
                case SaveErrorReportType.SaveExceptionAsErrorReport:
                    SaveError.Click += (sender, args) => { SaveExceptionInZip(exception); };
                    break;
                // Generate ZIP and call Callback with ZIP Archive
                case SaveErrorReportType.SaveExceptionAndAdditionalData:
                    // The event is read when the button is clicked, not when this line runs.
                    // Subscribers added after construction are still called.
                    SaveError.Click += (sender, args) => { SaveExceptionInZip(exception, AddAditionalDataToCrashReportEvent); };
                    break;
                default:
                    break;
            }

            // The log box shows the outer exception first, followed by every inner exception in
            // order from outermost to innermost. The saved report uses the same text.
            ExceptionLog.AppendText(GetExceptionLog(exception));

            // Align whole exception log
            Style paragraphStyle = new Style(typeof(Paragraph));
            paragraphStyle.Setters.Add(new Setter(Paragraph.MarginProperty, new Thickness(2)));
            ExceptionLog.Resources.Add(typeof(Paragraph), paragraphStyle);
        }


        private string GetExceptionLog(Exception exception)
        {
            return $"----------Exception {exception.GetType()}----------" +
                $"\nMessage:  {exception.Message}" +
                $"\nStacktrace:\n{exception.StackTrace}\n\n\n" +
                GetInnerExceptionLog(exception);
        }

        private string GetInnerExceptionLog(Exception exception)
        {
            string innerEx = "";
            // The exception parameter is reassigned on each step down the chain. The caller's
            // reference does not change. If there is no inner exception, this returns an empty
            // string.
            while (exception.InnerException != null)
            {
                exception = exception.InnerException;

                innerEx +=
                    $"----------Inner Exception {exception.GetType()}----------" +
                    $"\nMessage:  {exception.Message}" +
                    $"\nStacktrace:\n{exception.StackTrace}\n\n\n";
            }
            return innerEx;
        }

        private void SaveExceptionInZip(Exception exception, AddAditionalDataToCrashReport addAditionalDataToCrashReport = null)
        {
            // Disposing the helper runs even if the log write or the host callback throws. The
            // explicit save on the following line is skipped in that case.
            using (ArchiveHelper archiveHelper = new ArchiveHelper(ApplicationName))
            {
                archiveHelper.PutTextfileInArchive(GetExceptionLog(exception), "Exception");

                // The host can add entries before the archive is saved. Anything it adds after
                // this call returns is not included.
                addAditionalDataToCrashReport?.Invoke(archiveHelper);

                archiveHelper.CloseAndSaveArchive(true);
            }
        }
    }
}
