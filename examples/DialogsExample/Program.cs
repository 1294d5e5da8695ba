/*
 * Creates one WPF Application and runs the dialogs one after another from Main, each modal call
 * returning before the next one starts. The LogHelper filled from the form's controls is used
 * twice: once for the log dialog and again inside the exception dialog's archive callback, so the
 * crash report carries the same entries. The application ends only through the explicit Shutdown
 * at the end.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using DevexpressGenericDialogs.Dialogs;
using DevexpressGenericDialogs.Helper;
using DevexpressGenericDialogs.Interface;
using DevexpressGenericDialogs.Model;

namespace DialogsExample
{
    /// <summary>
    /// Shows in turn the loading bar, a form whose values go into a log dialog, an old-style form
    /// and an exception dialog whose error report gets an extra text file.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            // OnExplicitShutdown stops the closing of one dialog's window from shutting the
            // application down before the next dialog; Shutdown is called by hand at the end.
            var application = new Application { ShutdownMode = ShutdownMode.OnExplicitShutdown };

            var cancelled = false;
            // The Cancel button's action only sets the local flag, and the loop condition reads
            // that flag between steps.
            DevexpressLoadingBar.Show("Loading", 0, false, null, new LoadingBarButton("Cancel", true, () => cancelled = true));
            // The steps are 25, 50, 75 and 100; at 50 the status reads "Loading step 2 of 4". A
            // cancel skips the remaining steps, but Hide still runs.
            for (var percentage = 25; percentage <= 100 && !cancelled; percentage += 25)
            {
                Thread.Sleep(500);
                DevexpressLoadingBar.ChangeStatus($"Loading step {percentage / 25} of 4", percentage);
            }
            DevexpressLoadingBar.Hide();

            var form = new FormDialog("Your details", "Please fill in the form.");
            form.AddHeaderFormElement("Person", true);
            // Each Add call returns the control it created, and these references are kept so the
            // values can be read once the modal ShowDialog returns.
            var name = form.AddTextbox("Name", "Ada", "Your full name", isFlowBreak: true);
            var password = form.AddPasswordBox("Password", hint: "Not shown in the log", isFlowBreak: true);
            var newsletter = form.AddCheckbox("Newsletter", true, isFlowBreak: true);
            var colour = form.AddCombobox("Colour", new List<object> { "Red", "Green", "Blue" }, "Green", isFlowBreak: true);
            var birthday = form.AddDatePicker("Birthday", DatePickerType.Date, new DateTime(1815, 12, 10), isFlowBreak: true);
            form.ShowDialog();

            var log = new LogHelper();
            log.AddLog($"Name: {name.Text}");
            // Only whether a password was entered is logged, not the password itself.
            log.AddLog($"Password given: {!string.IsNullOrEmpty(password.Password)}", LogType.DebugInformation);
            // A box compared equal to true is logged as success; anything else is logged as an
            // error.
            log.AddLog($"Newsletter: {newsletter.Checked}", newsletter.Checked == true ? LogType.Success : LogType.Error);
            log.AddLog($"Colour: {colour.SelectedItem}");
            log.AddLog($"Birthday: {birthday.DateTime:d}");
            // The same log's entries are read again later for the crash report.
            new MessageWithLogDialog("Form values", "You entered:", log.GetLogEntries(true)).Dialog.ShowDialog();

            // The old-style form takes its elements up front as a dictionary keyed by name, with
            // their values already set, instead of through Add calls.
            var settings = new OldFormDialog("Settings", "Connection", new Dictionary<string, IDialogFormElement>
            {
                ["Server"] = new TextBoxFormElement { ElementDescription = "Server", Text = "localhost" },
                ["Secure"] = new CheckBoxFormElement { ElementDescription = "Secure connection", Checked = true }
            });
            settings.Dialog.ShowDialog();

            try
            {
                // The throw and rethrow build an exception whose InnerException is set, so the
                // dialog gets a chain of two exceptions.
                try
                {
                    throw new InvalidOperationException("The inner cause");
                }
                catch (Exception inner)
                {
                    throw new ApplicationException("Something went wrong", inner);
                }
            }
            catch (Exception exception)
            {
                var dialog = new ExceptionDialog(exception, SaveErrorReportType.SaveExceptionAndAdditionalData, "Example error") { ApplicationName = "DialogsExample" };
                // The handler puts the log's entries into the report archive as a text file under
                // the name FormValues.
                dialog.AddAditionalDataToCrashReportEvent += archive => archive.PutTextfileInArchive(log.GetLogEntries(true), "FormValues");
                dialog.ShowDialog();
            }

            application.Shutdown();
        }
    }
}
