/*
 * A form element that shows Header as a bold label with a 5-unit margin left and right.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using DevexpressGenericDialogs.Interface;

namespace DevexpressGenericDialogs.Model
{
    public class HeaderFormElement : IDialogFormElement
    {
        #region Properties

        public Guid ElementId { get; }
        public string ElementName { get; set; }
        public string ElementDescription { get; set; }
        public string ElementHint { get; set; }
        public int? ElementWidth { get; set; }
        public bool IsFlowBreak { get; set; }

        public string Header { get; set; }
        /// <summary>
        /// Unlike most elements here, this builds a new Label on every read, so a change to Header
        /// shows in the next label returned while earlier labels stay as they were.
        /// </summary>
        public FrameworkElement FrameworkElement
        {
            get
            {
                return new Label()
                {
                    Content = Header,
                    FontWeight = FontWeights.Bold,
                    Margin = new Thickness(5, 0, 5, 0),
                };
            }
        }

        #endregion
        #region Constructor

        public HeaderFormElement()
        {

        }

        #endregion
    }
}
