/*
 * An element with no control: FrameworkElement returns a field that nothing assigns, so it reads
 * as null, while the other IDialogFormElement members are plain properties.
 */
using System;
using System.Windows;
using DevexpressGenericDialogs.Interface;

namespace DevexpressGenericDialogs.Model
{
    public class EmptyFormElement : IDialogFormElement
    {
        #region Properties

        public Guid ElementId { get; }
        public string ElementName { get; set; }
        public string ElementDescription { get; set; }
        public string ElementHint { get; set; }
        public int? ElementWidth { get; set; }

        public FrameworkElement FrameworkElement { get { return _frameworkElement; } }

        FrameworkElement _frameworkElement;

        #endregion

        #region Constructor

        public EmptyFormElement() { }

        #endregion

        public bool IsFlowBreak { get; set; }
    }
}
