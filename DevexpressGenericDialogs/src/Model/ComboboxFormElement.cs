/*
 * Presents a drop-down choice through a DevExpress ComboBoxEdit, with SelectedItem holding the
 * chosen value. FrameworkElement pushes the items, member names, current selection, layout and
 * width into the one editor it returns on every read, and the constructor's handler copies each
 * edited value back into SelectedItem.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DevexpressGenericDialogs.Interface;
using DevExpress.Xpf.Editors;

namespace DevexpressGenericDialogs.Model
{
    public class ComboboxFormElement : IDialogFormElement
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
                ComboBoxEdit.ItemsSource = ItemSource;
                ComboBoxEdit.DisplayMember = DisplayMember;
                ComboBoxEdit.ValueMember = ValueMember;
                ComboBoxEdit.EditValue = SelectedItem;
                // Text typing is turned off, so a value can only come from the list.
                ComboBoxEdit.IsTextEditable = false;
                ComboBoxEdit.HorizontalAlignment = HorizontalAlignment.Stretch;
                ComboBoxEdit.VerticalAlignment = VerticalAlignment.Center;
                ComboBoxEdit.VerticalContentAlignment = VerticalAlignment.Center;
                // EnableClearValue puts a clear button in the edit box that lets the user reset
                // the value to null; otherwise no such button is shown.
                ComboBoxEdit.NullValueButtonPlacement = EnableClearValue ? EditorPlacement.EditBox : EditorPlacement.None;
                if (ElementWidth != null)
                {
                    ComboBoxEdit.Width = ElementWidth.Value;
                }
                _frameworkElement = ComboBoxEdit;
                return _frameworkElement;
            }
        }

        public bool IsFlowBreak { get; set; }
        public bool EnableClearValue { get; set; }
        public List<object> ItemSource { get; set; }
        public object SelectedItem { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public ComboBoxEdit ComboBoxEdit { get; set; }

        FrameworkElement _frameworkElement;

        #endregion

        #region Constructor

        public ComboboxFormElement()
        {
            ComboBoxEdit = new ComboBoxEdit();
            ComboBoxEdit.EditValueChanged += (sender, args) =>
            {
                // With ValueMember set, the editor's value, and so SelectedItem, is that member of
                // the chosen item rather than the item itself.
                SelectedItem = args.NewValue;
            };
        }

        #endregion
    }
}
