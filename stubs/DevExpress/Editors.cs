// Stand-in for DevExpress.Xpf.Editors (DevExpress WPF controls are commercial and not served here):
// editors that store their values and raise EditValueChanged when EditValue changes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    public class EditValueChangedEventArgs : EventArgs
    {
        public EditValueChangedEventArgs(object newValue)
        {
            NewValue = newValue;
        }

        public object NewValue { get; }
    }

    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

    public class BaseEditStyleSettings
    {
    }

    public class BaseEdit : Control
    {
        object _editValue;

        public event EditValueChangedEventHandler EditValueChanged;

        /// <summary>
        /// EditValue is a plain field here, not a dependency property as in DevExpress, so it
        /// cannot be bound or styled.
        /// </summary>
        public object EditValue
        {
            get => _editValue;
            set
            {
                if (Equals(_editValue, value))
                    return;
                _editValue = value;
                EditValueChanged?.Invoke(this, new EditValueChangedEventArgs(value));
            }
        }

        public BaseEditStyleSettings StyleSettings { get; set; }
    }

    public class TextEdit : BaseEdit
    {
        public string Text { get => EditValue?.ToString(); set => EditValue = value; }
        public bool AcceptsReturn { get; set; }
        /// <summary>
        /// Mask and MaskUseAsDisplayFormat are only stored; unlike DevExpress, no mask is applied
        /// to input or display.
        /// </summary>
        public string Mask { get; set; }
        public bool MaskUseAsDisplayFormat { get; set; }
    }

    public enum GlyphKind
    {
        Right
    }

    public class ButtonInfo : Button
    {
        public GlyphKind GlyphKind { get; set; }
    }

    public class ButtonInfoCollection : ObservableCollection<ButtonInfo>
    {
    }

    public class ButtonEdit : TextEdit
    {
        public bool? IsTextEditable { get; set; }
        public bool AllowDefaultButton { get; set; }
        public ButtonInfoCollection Buttons { get; set; }
    }

    public enum EditorPlacement
    {
        None,
        EditBox
    }

    public class ComboBoxEdit : ButtonEdit
    {
        public IEnumerable ItemsSource { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public EditorPlacement NullValueButtonPlacement { get; set; }
    }

    public class CheckedListBoxEditStyleSettings : BaseEditStyleSettings
    {
    }

    public class RadioListBoxEditStyleSettings : BaseEditStyleSettings
    {
    }

    public class ListBoxEdit : BaseEdit
    {
        public IEnumerable ItemsSource { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }

        /// <summary>
        /// The checked items, as held in EditValue.
        /// </summary>
        public IEnumerable<object> SelectedItems => EditValue as IEnumerable<object> ?? new object[0];
    }

    public class CheckEdit : BaseEdit
    {
        public bool? IsChecked { get => EditValue as bool?; set => EditValue = value; }
    }

    public class DateEditCalendarStyleSettings : BaseEditStyleSettings
    {
    }

    public class DateEditPickerStyleSettings : BaseEditStyleSettings
    {
    }

    public class DateEdit : ButtonEdit
    {
        public DateTime DateTime { get => EditValue as DateTime? ?? default(DateTime); set => EditValue = value; }
    }

    public class PasswordBoxEdit : TextEdit
    {
        public string Password { get => Text; set => Text = value; }
    }
}
