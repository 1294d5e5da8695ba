/*
 * Wraps a DevExpress PasswordBoxEdit as a form element whose Password string is loaded into the
 * editor on each FrameworkElement read and updated from the editor on every change.
 */
using System;
using System.Windows;
using DevexpressGenericDialogs.Interface;
using DevExpress.Xpf.Editors;

namespace DevexpressGenericDialogs.Model
{
    public class PasswordFormElement : IDialogFormElement
    {
        #region Properties

        public Guid ElementId { get; set; }
        public string ElementName { get; set; }
        public string ElementDescription { get; set; }
        public string ElementHint { get; set; }
        public int? ElementWidth { get; set; }

        public FrameworkElement FrameworkElement
        {
            get
            {
                // The same editor is returned each time, so re-reading FrameworkElement resets its
                // contents to the stored Password.
                PasswordBoxEdit.Password = Password;
                PasswordBoxEdit.HorizontalAlignment = HorizontalAlignment.Stretch;
                PasswordBoxEdit.VerticalAlignment = VerticalAlignment.Center;
                PasswordBoxEdit.VerticalContentAlignment = VerticalAlignment.Center;
                // Without ElementWidth the editor keeps its current width and stretches
                // horizontally.
                if (ElementWidth != null)
                {
                    PasswordBoxEdit.Width = ElementWidth.Value;
                }
                _frameworkElement = PasswordBoxEdit;
                return _frameworkElement;
            }
        }

        public bool IsFlowBreak { get; set; }
        public string Password { get; set; }
        public PasswordBoxEdit PasswordBoxEdit { get; private set; }

        FrameworkElement _frameworkElement;

        #endregion

        #region Constructor

        public PasswordFormElement()
        {
            PasswordBoxEdit = new PasswordBoxEdit();
            PasswordBoxEdit.EditValueChanged += (sender, args) =>
            {
                // A value that is not a string is stored as null.
                Password = args.NewValue as string;
            };
        }

        #endregion
    }
}
