/*
 * Wraps a DevExpress TextEdit as a form element whose Text is loaded into the editor on each
 * FrameworkElement read and updated from the editor on every change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevexpressGenericDialogs.Interface;
using DevExpress.Xpf.Editors;

namespace DevexpressGenericDialogs.Model
{
    public class TextBoxFormElement : IDialogFormElement
    {
        #region Properties

        public Guid ElementId { get; private set; }
        public string ElementName { get; set; }
        public string ElementDescription { get; set; }
        public string ElementHint { get; set; }
        public int? ElementWidth { get; set; }

        public FrameworkElement FrameworkElement
        {
            get
            {
                TextEdit.Text = Text;
                // Multiline lets Enter insert line breaks in the text.
                TextEdit.AcceptsReturn = Multiline;
                // Height is set only when ElementHeight has a value; otherwise the editor keeps
                // its current height.
                if (ElementHeight != null)
                {
                    TextEdit.Height = ElementHeight.Value;
                }
                _frameworkElement = TextEdit;
                return _frameworkElement;
            }
        }

        public bool IsFlowBreak { get; set; }
        public int? ElementHeight { get; set; }
        public bool Multiline { get; set; }
        public string Text { get; set; }
        public TextEdit TextEdit { get; private set; }

        FrameworkElement _frameworkElement;

        #endregion

        #region Constructor

        public TextBoxFormElement()
        {
            TextEdit = new TextEdit();
            TextEdit.EditValueChanged += (sender, args) =>
            {
                // The new value is cast to string, so Text follows the editor's current text.
                Text = (string)args.NewValue;
            };
        }

        #endregion
    }
}
