/*
 * Optional font settings for a text element; each property left null keeps the target's own value,
 * as TextFormElement applies only the non-null ones.
 */
using System.Windows;
using System.Windows.Media;

namespace DevexpressGenericDialogs.Model
{
    public class GenericDialogFont
    {
        #region Properties

        public FontFamily FontFamily { get; set; }
        public double? FontSize { get; set; }
        public FontStretch? FontStretch { get; set; }
        public FontStyle? FontStyle { get; set; }
        public FontWeight? FontWeight { get; set; }

        #endregion
    }
}
