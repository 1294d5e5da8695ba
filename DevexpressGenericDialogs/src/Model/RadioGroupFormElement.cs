/*
 * Presents a single choice as a radio button list using a DevExpress ListBoxEdit, with
 * SelectedItem holding the chosen value. Each FrameworkElement read loads the items, member names,
 * selection, layout and width into the same editor, and the constructor's handler copies each
 * change back.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DevexpressGenericDialogs.Interface;
using DevExpress.Xpf.Editors;

namespace DevexpressGenericDialogs.Model
{
    public class RadioGroupFormElement : IDialogFormElement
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
                ListBoxEdit.EditValue = SelectedItem;
                ListBoxEdit.HorizontalAlignment = HorizontalAlignment.Stretch;
                ListBoxEdit.VerticalAlignment = VerticalAlignment.Center;
                ListBoxEdit.VerticalContentAlignment = VerticalAlignment.Center;
                // The radio style gives one button per item, allowing one selection.
                ListBoxEdit.StyleSettings = new RadioListBoxEditStyleSettings();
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
        public object SelectedItem { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public ListBoxEdit ListBoxEdit { get; private set; }

        FrameworkElement _frameworkElement;

        #endregion

        #region Constructor

        public RadioGroupFormElement()
        {
            ListBoxEdit = new ListBoxEdit();
            ListBoxEdit.EditValueChanged += (sender, args) =>
            {
                // With ValueMember set, the stored value is that member of the chosen item rather
                // than the item itself.
                SelectedItem = args.NewValue;
            };
        }

        #endregion
    }
}
