/*
 * Presents a list of items with check boxes through a DevExpress ListBoxEdit, with SelectedItems
 * holding the checked values. Each FrameworkElement read copies the item source, member names,
 * selection and width into the same editor, and the constructor's handler copies the editor's
 * value back.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using DevexpressGenericDialogs.Interface;
using DevExpress.Xpf.Editors;

namespace DevexpressGenericDialogs.Model
{
    public class CheckListBoxFormElement : IDialogFormElement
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
                ListBoxEdit.ItemsSource = ItemSource;
                ListBoxEdit.DisplayMember = DisplayMember;
                ListBoxEdit.ValueMember = ValueMember;
                ListBoxEdit.EditValue = SelectedItems;
                // The checked style makes the list box show a check box for each item.
                ListBoxEdit.StyleSettings = new CheckedListBoxEditStyleSettings();
                // Without ElementWidth the editor keeps whatever width it already has.
                if (ElementWidth != null)
                {
                    ListBoxEdit.Width = ElementWidth.Value;
                }
                _frameworkElement = ListBoxEdit;
                return _frameworkElement;
            }
        }

        public bool IsFlowBreak { get; set; }
        public List<object> ItemSource { get; set; }
        public List<object> SelectedItems { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public ListBoxEdit ListBoxEdit { get; set; }

        FrameworkElement _frameworkElement;

        #endregion

        #region Constructor

        public CheckListBoxFormElement()
        {
            ListBoxEdit = new ListBoxEdit();
            ListBoxEdit.EditValueChanged += (sender, args) =>
            {
                // A new value that is not a List<object> leaves SelectedItems null.
                SelectedItems = args.NewValue as List<object>;
            };
        }

        #endregion
    }
}
