/*
 * Wraps a DevExpress SimpleButton as a dialog form element that shows ButtonText and forwards
 * clicks to the ButtonClick delegate.
 */
using System;
using System.Windows;
using DevexpressGenericDialogs.Interface;
using DevExpress.Xpf.Core;

namespace DevexpressGenericDialogs.Model
{
    public class ButtonFormElement : IDialogFormElement
    {
        #region Properties

        public delegate void ButtonClickDelegate();
        public Guid ElementId { get; }
        public string ElementName { get; set; }
        public string ElementDescription { get; set; }
        public string ElementHint { get; set; }
        public int? ElementWidth { get; set; }
        public bool IsFlowBreak { get; set; }

        public string ButtonText { get; set; }
        public SimpleButton ButtonEdit { get; set; }
        public ButtonClickDelegate ButtonClick { get; set; }

        /// <summary>
        /// Copies ButtonText into the button on every read and returns the same button instance
        /// each time.
        /// </summary>
        public FrameworkElement FrameworkElement
        {
            get
            {
                ButtonEdit.Content = ButtonText;
                _frameworkElement = ButtonEdit;
                return _frameworkElement;
            }
        }

        FrameworkElement _frameworkElement;

        #endregion

        #region Constructor

        public ButtonFormElement()
        {
            ElementId = Guid.NewGuid();
            ButtonEdit = new SimpleButton();
            // The handler reads ButtonClick when clicked, so it can be assigned or replaced after
            // construction; while it is null a click does nothing.
            ButtonEdit.Click += (sender, args) => { ButtonClick?.Invoke(); };
        }

        #endregion
    }
}
