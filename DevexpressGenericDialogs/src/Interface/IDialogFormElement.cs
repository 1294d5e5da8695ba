/*
 * Contract for a form element: a read-only identifier, editable name, description, hint, optional
 * width, flow-break flag and its WPF element.
 */
using System;
using System.Windows;

namespace DevexpressGenericDialogs.Interface
{
    public interface IDialogFormElement
    {
        Guid ElementId { get; }

        string ElementName { get; set; }

        string ElementDescription { get; set; }

        string ElementHint { get; set; }

        int? ElementWidth { get; set; }

        bool IsFlowBreak { get; set; }

        FrameworkElement FrameworkElement { get; }
    }
}
