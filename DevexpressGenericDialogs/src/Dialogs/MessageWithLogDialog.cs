/*
 * Builds a DevExpress OK dialog that shows a message above a read-only, scrollable log whose lines
 * can be coloured. The constructor does all the work. It lays out a two-by-two grid, puts an
 * optional icon and the message in the top row and a rich text box across the bottom row, and then
 * fills the box line by line from the log text. The dialog is only built here; callers show it
 * through the Dialog property.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DevExpress.Xpf.Core;
using Environment = System.Environment;

namespace DevexpressGenericDialogs.Dialogs
{
    public class MessageWithLogDialog
    {
        public DXDialog Dialog { get; set; }

        public MessageWithLogDialog(string title, string message, string log, System.Drawing.Icon image = null, Window owner = null)
        {
            Dialog = new DXDialog(title, DialogButtons.Ok)
            {
                Height = 400,
                Width = 500,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                ShowIcon = false
            };

            if (owner != null)
            {
                Dialog.Owner = owner;
            }

            var grid = new Grid();
            // The first column sizes to the icon and has no width when there is no icon; the
            // second takes the remaining width.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            // The top row sizes to the message, which is at least 60 high; the bottom row gives
            // all remaining height to the log.
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            if (image != null)
            {
                var logoImage = new Image
                {
                    Source = Imaging.CreateBitmapSourceFromHIcon(image.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions()),
                    Height = 2 * 16,
                    Width = 2 * 16,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    Margin = new Thickness(5)
                };

                Grid.SetRow(logoImage, 0);
                Grid.SetColumn(logoImage, 0);
                grid.Children.Add(logoImage);
            }

            var labelInfo = new Label
            {
                Content = message,
                Margin = new Thickness(5),
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                VerticalContentAlignment = System.Windows.VerticalAlignment.Center,
                MinHeight = 60
            };

            Grid.SetRow(labelInfo, 0);
            Grid.SetColumn(labelInfo, 1);
            grid.Children.Add(labelInfo);

            var content = new RichTextBox
            {
                Margin = new Thickness(5),
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
                HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch,
                VerticalContentAlignment = System.Windows.VerticalAlignment.Stretch,
                IsReadOnly = true
            };

            // An implicit Paragraph style, keyed by type, reduces paragraph margins to 2 so log
            // lines sit close together.
            var style = new Style(typeof(Paragraph));

            style.Setters.Add(new Setter(Paragraph.MarginProperty, new Thickness(2)));

            content.Resources.Add(typeof(Paragraph), style);

            // StringReader throws on a null log, so log must not be null.
            using (var stringReader = new StringReader(log))
            {
                string line;
                while ((line = stringReader.ReadLine()) != null)
                {
                    // Markers are checked in the order red, green, gray. A line with several
                    // markers takes the first colour, and only that marker is removed. For
                    // example, "<TextColourRed>Failed" is shown as "Failed" in red.
                    if (line.Contains("<TextColourRed>"))
                        new TextRange(content.Document.ContentEnd, content.Document.ContentEnd)
                        {
                            // Each line goes into a new range at the end of the document, and the
                            // colour applies to that range only; the appended newline keeps lines
                            // apart.
                            Text = line.Replace("<TextColourRed>", "") + Environment.NewLine
                        }.ApplyPropertyValue(TextElement.ForegroundProperty, Brushes.Red);
                    else if (line.Contains("<TextColourGreen>"))
                        new TextRange(content.Document.ContentEnd, content.Document.ContentEnd)
                        {
                            Text = line.Replace("<TextColourGreen>", "") + Environment.NewLine
                        }.ApplyPropertyValue(
                            TextElement.ForegroundProperty, Brushes.Green);
                    else if (line.Contains("<TextColourGray>"))
                        new TextRange(content.Document.ContentEnd, content.Document.ContentEnd)
                        {
                            Text = line.Replace("<TextColourGray>", "") + Environment.NewLine
                        }.ApplyPropertyValue(
                            TextElement.ForegroundProperty, Brushes.Gray);
                    else
                    {
                        // Lines without a marker keep the default foreground.
                        new TextRange(content.Document.ContentEnd, content.Document.ContentEnd).Text = line + Environment.NewLine;
                    }
                }
            }

            Grid.SetRow(content, 1);
            Grid.SetColumn(content, 0);
            // Spanning both columns gives the log the full width beneath the icon and the message.
            Grid.SetColumnSpan(content, 2);
            grid.Children.Add(content);

            Dialog.Content = grid;
        }
    }
}
