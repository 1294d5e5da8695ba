/*
 * Shows read-only text in a WPF TextBlock, styled by an optional GenericDialogFont, height and
 * wrapping flag. Every FrameworkElement read copies these settings into the one TextBlock made by
 * the constructor and returns it; nothing flows back from the block.
 */
using System;
using System.Windows;
using DevexpressGenericDialogs.Interface;
using System.Windows.Controls;

namespace DevexpressGenericDialogs.Model
{
    public class TextFormElement : IDialogFormElement
    {
        #region Properties

        public Guid ElementId { get; private set; }
        public string ElementName { get; set; }
        public string ElementDescription { get; set; }
        public string ElementHint { get; set; }
        public int? ElementWidth { get; set; }
        
        public GenericDialogFont Font { get; set; }
        public FrameworkElement FrameworkElement
        {
            get
            {
                TextBlock.Text = Text;
                // TextWraping true wraps long text at the block's width; false keeps it on one
                // line.
                TextBlock.TextWrapping = TextWraping ? TextWrapping.Wrap : TextWrapping.NoWrap;
                // Only the font properties that are set are applied; for example a Font with just
                // FontSize 14 changes the size and leaves family, stretch, style and weight as
                // they are.
                if (Font != null)
                {
                    // Because the same TextBlock is reused, a value applied on an earlier read
                    // stays when a later Font leaves it null.
                    if (Font.FontFamily != null)
                    {
                        TextBlock.FontFamily = Font.FontFamily;
                    }
                    if (Font.FontSize != null)
                    {
                        TextBlock.FontSize = Font.FontSize.Value;
                    }
                    if (Font.FontStretch != null)
                    {
                        TextBlock.FontStretch = Font.FontStretch.Value;
                    }
                    if (Font.FontStyle != null)
                    {
                        TextBlock.FontStyle = Font.FontStyle.Value;
                    }
                    if (Font.FontWeight != null)
                    {
                        TextBlock.FontWeight = Font.FontWeight.Value;
                    }
                }
                // Height is fixed only when ElementHeight has a value.
                if(ElementHeight != null)
                {
                    TextBlock.Height = ElementHeight.Value;
                }
                _frameworkElement = TextBlock;
                return _frameworkElement;
            }
        }

        public bool IsFlowBreak { get; set; }
        public int? ElementHeight { get; set; }
        public bool TextWraping { get; set; }
        public string Text { get; set; }
        public TextBlock TextBlock { get; private set; }

        FrameworkElement _frameworkElement;

        #endregion

        #region Constructor

        public TextFormElement()
        {
            TextBlock = new TextBlock();
        }

        #endregion
    }
}
