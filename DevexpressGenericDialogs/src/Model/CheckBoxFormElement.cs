/*
 * Wraps a DevExpress CheckEdit as a form element whose Checked value is pushed into the editor on
 * each FrameworkElement read and written back when the user toggles it.
 */
using System;
using System.Windows;
using DevexpressGenericDialogs.Interface;
using DevExpress.Xpf.Editors;

namespace DevexpressGenericDialogs.Model
{
    public class CheckBoxFormElement : IDialogFormElement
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
                // A null Checked shows as unchecked.
                CheckEdit.IsChecked = Checked == true;
                CheckEdit.HorizontalAlignment = HorizontalAlignment.Center;
                _frameworkElement = CheckEdit;
                return _frameworkElement;
            }
        }

        public CheckEdit CheckEdit { get; private set; }
        public bool? Checked { get; set; }

        FrameworkElement _frameworkElement;

        #endregion

        #region Constructor

        public CheckBoxFormElement()
        {
            CheckEdit = new CheckEdit();
            // Any new value other than true, including null, is stored as false, so after an edit
            // Checked is never null.
            CheckEdit.EditValueChanged += (sender, args) => { Checked = (bool?)args.NewValue == true; };
        }

        #endregion

        public bool IsFlowBreak { get; set; }
    }
}
