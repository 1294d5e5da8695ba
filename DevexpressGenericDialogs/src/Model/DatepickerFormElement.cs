/*
 * Wraps a DevExpress DateEdit as a form element for picking a date, a date and time, or a time,
 * chosen by the DatePickerType given to the constructor. FrameworkElement sets up the one editor
 * on every read, and the constructor's handler writes edits back into the DateTime property.
 */
using System;
using System.Windows;
using DevexpressGenericDialogs.Interface;
using DevExpress.Xpf.Editors;

namespace DevexpressGenericDialogs.Model
{
    public class DatepickerFormElement : IDialogFormElement
    {
        #region Properties

        public DatePickerType DatePickerType { get; set; }

        public Guid ElementId { get; set; }
        public string ElementName { get; set; }
        public string ElementDescription { get; set; }
        public string ElementHint { get; set; }
        public int? ElementWidth { get; set; }

        public FrameworkElement FrameworkElement
        {
            get
            {
                // The mask is also used as the display format, so the shown text matches the input
                // pattern chosen below.
                DateEdit.MaskUseAsDisplayFormat = true;
                DateEdit.HorizontalAlignment = HorizontalAlignment.Stretch;
                DateEdit.VerticalAlignment = VerticalAlignment.Center;
                DateEdit.VerticalContentAlignment = VerticalAlignment.Center;
                // The calendar style is the default; only the Time case replaces it with a picker
                // style.
                DateEdit.StyleSettings = new DateEditCalendarStyleSettings();
                if (ElementWidth != null)
                {
                    DateEdit.Width = ElementWidth.Value;
                }
                // The current DateTime is loaded before the mask is chosen; null leaves the editor
                // empty.
                DateEdit.EditValue = DateTime;
                // A DatePickerType outside these three cases leaves the mask as it was.
                switch (DatePickerType)
                {
                    case DatePickerType.Date:
                        // "d" is the short date pattern, "g" is general short date and time, and
                        // "T" is long time.
                        DateEdit.Mask = "d";
                        break;
                    case DatePickerType.DateTime:
                        DateEdit.Mask = "g";
                        break;
                    case DatePickerType.Time:
                        DateEdit.Mask = "T";
                        DateEdit.StyleSettings = new DateEditPickerStyleSettings();
                        break;
                }
                _frameworkElement = DateEdit;
                return _frameworkElement;
            }
        }

        public bool IsFlowBreak { get; set; }
        public DateTime? DateTime { get; set; }
        public DateEdit DateEdit { get; private set; }

        FrameworkElement _frameworkElement;

        #endregion

        #region Constructor

        public DatepickerFormElement(DatePickerType datePickerType)
        {
            DatePickerType = datePickerType;
            DateEdit = new DateEdit();
            DateEdit.EditValueChanged += (sender, args) =>
            {
                // A null or non-DateTime value becomes null.
                DateTime = args.NewValue as DateTime?;
            };
        }

        #endregion
    }
}
